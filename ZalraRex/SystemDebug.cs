/*
 * A WinForms control that pairs a checklist of trace source names with a logger control. Checking
 * an item raises ItemCheck, which adds the name to the logger, so every path that checks items (a
 * settings file at Init, Select All, Load) feeds the logger through that one handler. Names are
 * added with AddDebugItem and must exist before Init(fileName) runs, or the file cannot check
 * them. DeserializeFile stores the parsed XML list in _newList, and LoadCheckBoxes reads it, so
 * the two run in that order. The context menu clears, selects all, loads or saves checked names as
 * XML through XmlSerializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using System.Diagnostics;

namespace ZalraRex
{
	/// <summary>
	/// Checklist of trace items beside a logger control. Checking an item adds it to the logger,
	/// and unchecking removes it.
	/// </summary>
	public class SystemDebug : UserControl
	{
		#region Member Variables
		/// <summary>
		/// Null until DeserializeFile succeeds; LoadCheckBoxes reads it and is only called after a
		/// successful deserialize.
		/// </summary>
		private SystemDebugList _newList;
		private System.ComponentModel.IContainer components;
		private Panel pnlDeviceSelection;
		private DebugLoggerControl debugLoggerControlSystem;
		private Label label1;
		private CheckedListBox chkLstBoxDebugItems;
		private ContextMenuStrip contextMenuSystemDebug;
		private ToolStripMenuItem clearToolStripMenuItem;
		private ToolStripMenuItem selectAlltoolStripMenuItem;
		private ToolStripMenuItem loadToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private OpenFileDialog openFileDialog1;
		private SaveFileDialog saveFileDialog1;
		#endregion

		#region Constructor
		public SystemDebug()
		{
			InitializeComponent();
		}
		#endregion

		#region Initialization Methods
		/// <summary>
		/// With no settings file, the System listener starts at Off. The line limit of 10000
		/// replaces the designer's 1000.
		/// </summary>
		public void Init()
		{
			debugLoggerControlSystem.SetupTraceListener("System", TraceLevel.Off );
			debugLoggerControlSystem.NumberOfLinesInLog = 10000;
		}
		/// <summary>
		/// Items must be added before this call, because LoadCheckBoxes can only check items
		/// already in the list. The file is looked up in the executing assembly's folder. If it
		/// loads, System traces at Verbose; on any failure it traces at Error.
		/// </summary>
		public void Init(string DefaultDebugFileName)
		{
			// A null or empty name falls back to the parameterless Init, leaving the System
			// listener at Off.
			if (DefaultDebugFileName == string.Empty || DefaultDebugFileName == null)
			{
				Init();
				return;
			}

			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			string dir = System.IO.Path.GetDirectoryName(assembly.Location);
			// Joined with a backslash, so a folder "dir" and name "debug.xml" give
			// "dir\debug.xml".
			string FileName= dir + @"\" + DefaultDebugFileName;

			try
			{
				// A missing file or bad XML throws here, skipping LoadCheckBoxes, so no item is
				// checked and the catch sets System to Error.
				DeserializeFile(FileName);
				debugLoggerControlSystem.SetupTraceListener("System", TraceLevel.Verbose, true);
				LoadCheckBoxes();
			}
			catch
			{
				debugLoggerControlSystem.SetupTraceListener("System", TraceLevel.Error);
			}

			// Reached on both the success and failure paths.
			debugLoggerControlSystem.NumberOfLinesInLog = 10000;
		}
		#endregion

		#region Control Methods
		/// <summary>
		/// Unlike the three-argument overload, no listener is registered for the name.
		/// </summary>
		public void AddDebugItem(string name)
		{
			chkLstBoxDebugItems.Items.Add(name, false);
		}

		/// <summary>
		/// Registers a listener at the given level alongside the list entry.
		/// </summary>
		public void AddDebugItem( string name, bool InsertItemChecked, TraceLevel Level)
		{
			chkLstBoxDebugItems.Items.Add(name, InsertItemChecked);
			debugLoggerControlSystem.SetupTraceListener( name, Level );
		}

		#endregion

		#region Serialize / Deserialize Methods

		private void DeserializeFile(string FileName)
		{
			// Both a missing file and unreadable XML propagate to the caller; Init catches them,
			// while the Load menu shows them in a message box.
			XmlSerializer serializer = new XmlSerializer(typeof(SystemDebugList));
			using (TextReader reader = new System.IO.StreamReader(FileName))
			{
				_newList = (SystemDebugList)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Only checks items, never unchecks them. Names must match exactly, and names in the file
		/// absent from the list are ignored. Each check raises ItemCheck, which adds the item to
		/// the logger.
		/// </summary>
		private void LoadCheckBoxes()
		{
			for (int i = 0; i <= chkLstBoxDebugItems.Items.Count - 1; i++)
			{
				for (int j = 0; j < _newList.Items.Length; j++)
				{
					// With list items "Pump" and "Valve" and a file holding only "Valve", index 1
					// is checked and index 0 keeps its state.
					if (_newList.Items[j].name == chkLstBoxDebugItems.Items[i].ToString())
					{
						chkLstBoxDebugItems.SetItemChecked(i, true);
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// ItemCheck fires before the state changes, so e.NewValue gives the new state.
		/// </summary>
		private void chkLstBoxDebugItems_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.NewValue == CheckState.Checked)
			{
				debugLoggerControlSystem.AddExtraDevices(chkLstBoxDebugItems.Items[e.Index].ToString());
			}
			else
				debugLoggerControlSystem.RemoveDevice(chkLstBoxDebugItems.Items[e.Index].ToString());
		}


		private void clearToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Each SetItemChecked in CheckUncheckAll raises ItemCheck, so Clear All removes
				// every item from the logger.
				CheckUncheckAll(false);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, "Error: " + ex.Message, "Error");
			}
		}

		private void selectAlltoolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Likewise adds every item to the logger through ItemCheck.
				CheckUncheckAll(true);
			}

			catch (System.Exception ex)
			{
				MessageBox.Show(this, "Error: " + ex.Message, "Error");
			}
		}

		private void CheckUncheckAll(bool Check)
		{
			// An empty list makes the loop run zero times.
			for (int i = 0; i <= chkLstBoxDebugItems.Items.Count - 1; i++)
			{
				chkLstBoxDebugItems.SetItemChecked(i, Check);
			}
		}

		private void loadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Clearing first makes a load replace the selection rather than merge with it. The
				// clear happens even if the dialog is cancelled.
				CheckUncheckAll(false);
				if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					// If this throws, the message box is shown and all items stay unchecked from
					// the earlier clear.
					DeserializeFile(openFileDialog1.FileName);
					LoadCheckBoxes();
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, "Error: " + ex.Message, "Error");
			}
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				SystemDebugList newList = new SystemDebugList();
				// Only the names of checked items are saved, not trace levels.
				for (int i = 0; i <= chkLstBoxDebugItems.CheckedItems.Count - 1; i++)
				{
					newList.AddItem(new DebugItem(chkLstBoxDebugItems.CheckedItems[i].ToString()));
				}

				// Cancelling discards the built list; with nothing checked, the file holds only an
				// empty root element.
				if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					XmlSerializer serializer = new XmlSerializer(typeof(SystemDebugList));
					TextWriter wr = new System.IO.StreamWriter(saveFileDialog1.FileName);
					serializer.Serialize(wr, newList);
					wr.Close();
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, "Error: " + ex.Message, "Error");
			}
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlDeviceSelection = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.chkLstBoxDebugItems = new System.Windows.Forms.CheckedListBox();
			this.contextMenuSystemDebug = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAlltoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugLoggerControlSystem = new DebugLoggerControl();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.pnlDeviceSelection.SuspendLayout();
			this.contextMenuSystemDebug.SuspendLayout();
			this.SuspendLayout();
			//
			// pnlDeviceSelection
			//
			this.pnlDeviceSelection.Controls.Add(this.label1);
			this.pnlDeviceSelection.Controls.Add(this.chkLstBoxDebugItems);
			this.pnlDeviceSelection.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlDeviceSelection.Location = new System.Drawing.Point(0, 0);
			this.pnlDeviceSelection.Name = "pnlDeviceSelection";
			this.pnlDeviceSelection.Size = new System.Drawing.Size(234, 555);
			this.pnlDeviceSelection.TabIndex = 0;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(79, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Items to Debug";
			//
			// chkLstBoxDebugItems
			//
			this.chkLstBoxDebugItems.ContextMenuStrip = this.contextMenuSystemDebug;
			this.chkLstBoxDebugItems.FormattingEnabled = true;
			this.chkLstBoxDebugItems.Location = new System.Drawing.Point(17, 40);
			this.chkLstBoxDebugItems.Name = "chkLstBoxDebugItems";
			this.chkLstBoxDebugItems.Size = new System.Drawing.Size(198, 454);
			this.chkLstBoxDebugItems.TabIndex = 0;
			this.chkLstBoxDebugItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLstBoxDebugItems_ItemCheck);
			//
			// contextMenuSystemDebug
			//
			this.contextMenuSystemDebug.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.clearToolStripMenuItem,
				this.selectAlltoolStripMenuItem,
				this.loadToolStripMenuItem,
				this.saveToolStripMenuItem});
			this.contextMenuSystemDebug.Name = "contextMenuStatusLog";
			this.contextMenuSystemDebug.Size = new System.Drawing.Size(163, 92);
			//
			// clearToolStripMenuItem
			//
			this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
			this.clearToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.clearToolStripMenuItem.Text = "Clear All";
			this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
			//
			// selectAlltoolStripMenuItem
			//
			this.selectAlltoolStripMenuItem.Name = "selectAlltoolStripMenuItem";
			this.selectAlltoolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.selectAlltoolStripMenuItem.Text = "Select All";
			this.selectAlltoolStripMenuItem.Click += new System.EventHandler(this.selectAlltoolStripMenuItem_Click);
			//
			// loadToolStripMenuItem
			//
			this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
			this.loadToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.loadToolStripMenuItem.Text = "Load Debug List";
			this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
			//
			// saveToolStripMenuItem
			//
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.saveToolStripMenuItem.Text = "Save Debug List";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			//
			// debugLoggerControlSystem
			//
			this.debugLoggerControlSystem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.debugLoggerControlSystem.Location = new System.Drawing.Point(234, 0);
			this.debugLoggerControlSystem.Name = "debugLoggerControlSystem";
			this.debugLoggerControlSystem.NumberOfLinesInLog = 1000;
			this.debugLoggerControlSystem.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.debugLoggerControlSystem.ShowLoggingLevelSelection = true;
			this.debugLoggerControlSystem.Size = new System.Drawing.Size(719, 555);
			this.debugLoggerControlSystem.TabIndex = 1;
			//
			// openFileDialog1
			//
			this.openFileDialog1.Filter = "(*.xml) | *.xml";
			this.openFileDialog1.Title = "Open Debug Settings File";
			//
			// saveFileDialog1
			//
			this.saveFileDialog1.Filter = "(*.xml) | *.xml";
			this.saveFileDialog1.Title = "Safe Debug Settings File";
			//
			// SystemDebug
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.debugLoggerControlSystem);
			this.Controls.Add(this.pnlDeviceSelection);
			this.Name = "SystemDebug";
			this.Size = new System.Drawing.Size(953, 555);
			this.pnlDeviceSelection.ResumeLayout(false);
			this.pnlDeviceSelection.PerformLayout();
			this.contextMenuSystemDebug.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region UI

		/// <summary>
		/// Serialized as &lt;systemDebugList&gt; holding &lt;debugItem name="..."/&gt; elements.
		/// XmlSerializer needs the public parameterless constructor.
		/// </summary>
		[XmlRoot("systemDebugList")]
		public class SystemDebugList
		{
			#region Member Variables
			/// <summary>
			/// Holds DebugItem objects; Items copies them out and AddItem appends.
			/// </summary>
			ArrayList listDebug;
			#endregion

			#region Constructor
			public SystemDebugList()
			{
				listDebug = new ArrayList();
			}
			#endregion

			#region Add Methods
			[XmlElement("debugItem")]
			public DebugItem[] Items
			{
				// Returns a copy, so changing the array does not change the list; use AddItem.
				get
				{
					// An empty list yields a zero-length array, so loops over Items simply do not
					// run.
					DebugItem[] DebugItems = new DebugItem[listDebug.Count];
					listDebug.CopyTo(DebugItems);
					return DebugItems;
				}
				set
				{
					// A null assignment is ignored and the current items are kept.
					if (value == null)
					{
						return;
					}

					// Deserialize assigns the array read from the file here, replacing any earlier
					// contents.
					listDebug.Clear();
					foreach (DebugItem debugItem in value)
					{
						listDebug.Add(debugItem);
					}
				}
			}
			public int AddItem(DebugItem item)
			{
				// Returns the index at which the item was added.
				return listDebug.Add(item);
			}
			#endregion
		}

		#endregion

	}

	/// <summary>
	/// The parameterless constructor is required by XmlSerializer.
	/// </summary>
	public class DebugItem
	{
		/// <summary>
		/// Serialized as an attribute of each debugItem element; a null name writes no attribute.
		/// </summary>
		[XmlAttribute("name")]
		public string name;
		public DebugItem(string Name)
		{
			name = Name;
		}
		public DebugItem()
		{
		}
	}
}
