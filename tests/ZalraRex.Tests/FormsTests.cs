/*
 * Builds WinForms controls and dialogs from the library, hosts them with Rig.Host and drives them
 * through named child controls found with Rig.Find. A message box opened by a click would block
 * the test. PressOk and Closing therefore start a WinForms timer that closes every open form other
 * than the host while the box runs its own message loop, and records each caption. Small fakes of
 * IStatusUpdater and IMotionAxis let the tests raise status, motion and error events by hand and
 * count the Stop calls a control makes. State that arrives later is awaited with Rig.Pump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalraRex.Tests
{
    /// <summary>Controls and dialogs, shown non-modally under xvfb; a modal message box is closed by a timer.</summary>
    public class FormsTests
    {
        /// <summary>
        /// Minimal updater: UpdateInfo gives the starting state, and Raise fires the event directly
        /// with no null check, so the indicator must be attached first.
        /// </summary>
        class Status : IStatusUpdater
        {
            public StatusIndicatorUpdateArgs UpdateInfo { get; set; }
            public event StatusIndicatorUpdate StatusIndicatorUpdateEvent;
            public void Raise(StatusIndicatorUpdateArgs e) { StatusIndicatorUpdateEvent(e); }
        }

        [Fact]
        public void StatusIndicatorFollowsItsUpdaterAndKeepsLabelOnEmptyText()
        {
            // The starting state sets the color, the button text and the address label Reader.
            var u = new Status { UpdateInfo = new StatusIndicatorUpdateArgs("Idle", "Reader", StatusIndicator.Colors.Yellow) };
            var ind = new StatusIndicator(u);
            using (Rig.Host(ind))
            {
                Assert.Equal(StatusIndicator.Colors.Yellow, ind.ColorSelected);
                // This update carries no address, and the assertions show that the address label
                // keeps Reader.
                u.Raise(new StatusIndicatorUpdateArgs("Fault", StatusIndicator.Colors.Red));
                Assert.Equal(StatusIndicator.Colors.Red, ind.ColorSelected);
                Assert.Equal("Fault", ind.ButtonLabelText);
                Assert.Equal("Reader", ind.AddressLabelText);
            }
        }

        [Fact]
        public void OutputIndicatorClickFlipsOutputAndShowsReportedState()
        {
            var o = Rig.Out(40, "Horn", false);
            // Built from an output point, the indicator shows OFF or ON from the point's reported
            // state.
            var ind = new StatusIndicator(o);
            using (Rig.Host(ind))
            {
                Assert.Equal("OFF", ind.ButtonLabelText);
                // Setting the pressed flag acts as a click and flips the output at once. The color
                // and the ON text follow the reported state later, so they are waited for.
                ind.IndicatorButtonPressed = true;
                Assert.True(o.On);
                Rig.Pump(() => ind.ColorSelected == StatusIndicator.Colors.Green);
                Assert.Equal("ON", ind.ButtonLabelText);
            }
        }

        [Fact]
        public void DebugListLoadedAtInitChecksItsItemsAndShowsOnlyTheirTraces()
        {
            var sd = new SystemDebug();
            sd.AddDebugItem("ZrxAlpha");
            sd.AddDebugItem("ZrxBeta");
            string name = "zrx" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xml";
            // The list is written next to the library assembly because Init is given only the file
            // name and reads it from there.
            string file = Path.Combine(Path.GetDirectoryName(typeof(SystemDebug).Assembly.Location), name);   // the mixed-case test folder
            using (Rig.Host(sd))
                try
                {
                    // Only ZrxAlpha is listed, so Init checks it and leaves ZrxBeta unchecked.
                    File.WriteAllText(file, "<systemDebugList><debugItem name=\"ZrxAlpha\"/></systemDebugList>");
                    sd.Init(name);
                    var items = Rig.Find<CheckedListBox>(sd, "chkLstBoxDebugItems");
                    Assert.Equal(new[] { "ZrxAlpha" }, items.CheckedItems.Cast<string>());
                    var log = Rig.Find<DebugLoggerControl>(sd, "debugLoggerControlSystem").Controls.OfType<ListBox>().Single();
                    // Constructing a TraceEntry emits it. The entry for the unchecked ZrxBeta must
                    // not reach the logger, while the ZrxAlpha entry does, at Verbose level.
                    new TraceEntry("one", System.Diagnostics.TraceLevel.Info, "ZrxBeta");
                    new TraceEntry("two", System.Diagnostics.TraceLevel.Verbose, "ZrxAlpha");
                    Rig.Pump(() => log.Items.Count > 0);
                    // Handles any further pending messages, so that a late ZrxBeta line would show
                    // up before Single is checked.
                    Application.DoEvents();
                    Assert.EndsWith("Verbose [ZrxAlpha] two", log.Items.Cast<string>().Single());
                    // The second context-menu item checks every item, after which ZrxBeta traces
                    // reach the log too.
                    items.ContextMenuStrip.Items[1].PerformClick();
                    Assert.Equal(2, items.CheckedItems.Count);
                    new TraceEntry("three", System.Diagnostics.TraceLevel.Info, "ZrxBeta");
                    Rig.Pump(() => log.Items.Count > 1);
                }
                finally { File.Delete(file); }
        }

        /// <summary>Presses OK on a shown dialog; a message box it opens is closed and its caption returned.</summary>
        static string PressOk(Form dialog, string pass, string ok = "okBtn")
        {
            // Only the password is set here; the caller sets the confirmation field.
            Rig.Find<TextBox>(dialog, "passField").Text = pass;
            var seen = new List<string>();
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the modal message
            // loop that PerformClick enters when a box is shown.
            using (var t = new Timer { Interval = 100 })
            {
                // ToList copies OpenForms first, because closing a form changes that collection.
                t.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != dialog).ToList()) { seen.Add(f.Text); f.Close(); } };
                t.Start();
                Rig.Find<Button>(dialog, ok).PerformClick();
            }
            // The captions joined with commas; an empty string means no message box appeared.
            return string.Join(",", seen);
        }

        [Fact]
        public void PasswordDialogAcceptsOnlyConfirmedAlphanumericPassword()
        {
            using (var d = new PasswordDialog(false, true))
            {
                d.Show();
                Rig.Find<TextBox>(d, "confirmField").Text = "abc12";
                // abc1 against abc12 fails the match check.
                Assert.Equal("Password matching Error", PressOk(d, "abc1"));
                Rig.Find<TextBox>(d, "confirmField").Text = "ab c";
                // The two fields match, but the space makes the entry non-alphanumeric, and the
                // dialog stays open with result None.
                Assert.Equal("Input Error", PressOk(d, "ab c"));
                Assert.Equal(DialogResult.None, d.DialogResult);
                Rig.Find<TextBox>(d, "confirmField").Text = "abc12";
                // A matching alphanumeric pair closes the dialog with OK, and getPass returns the
                // password.
                Assert.Equal("", PressOk(d, "abc12"));
                Assert.Equal(DialogResult.OK, d.DialogResult);
                Assert.Equal("abc12", d.getPass());
            }
        }

        [Fact]
        public void PasswordStrengthFollowsCharacterSetAndLength()
        {
            using (var d = new PasswordDialog(true, false))
            {
                Rig.Find<TextBox>(d, "passField").Text = "abcdefgh";
                // The strength label updates when passField changes, with no click and without the
                // dialog being shown.
                Assert.Equal("Your password is mediocre; it is equivalent to a 38-bit key.", Rig.Find<Label>(d, "entropyStatus").Text);
            }
        }

        [Fact]
        public void BigButtonPasswordDialogRefusesEmptyEntry()
        {
            using (var d = new BigButtonPasswordDialog(false))
            {
                d.Show();
                // An empty entry is refused with an Input Error box; Op3rator is then accepted
                // with no box.
                Assert.Equal("Input Error", PressOk(d, "", "btnOKYes"));
                Assert.Equal(DialogResult.None, d.DialogResult);
                Assert.Equal("", PressOk(d, "Op3rator", "btnOKYes"));
                Assert.Equal(DialogResult.OK, d.DialogResult);
            }
        }

        /// <summary>
        /// Fake axis with fixed limits; Stops counts the Stop calls, which shows how many handlers
        /// a click left attached.
        /// </summary>
        class Axis : IMotionAxis
        {
            public int Stops;
            public string Name { get; set; }
            public string PositionUnits { get; set; }
            public string VelocityUnits { get; set; }
            public int MaxVelocity { get { return 50; } }
            public double ActualPosition { get { return 0; } }
            public double ActualVelocity { get { return 0; } }
            public bool IsEnabled { get { return true; } }
            public string CheckObstructed { get; set; }
            public void Home() { }
            public void AbsoluteMove(double Position) { }
            public void RelativeMove(double Distance) { }
            public void JogPositive() { }
            public void JogNegative() { }
            public void Stop() { Stops++; }
            public void SetCommandedVelocityPercent(double Velocity) { }
            public event MotionCompleteEventHandler HomeCompleteEvent;
            public event MotionCompleteEventHandler MotionCompleteEvent;
            public event MotionAxisParameterUpdateEventHandler MotionAxisParameterUpdateEvent;
            public event EnhancedEventHandler ErrorEvent;
            /// <summary>
            /// Error and Moved do nothing when no handler is attached.
            /// </summary>
            public void Error() { if (ErrorEvent != null) ErrorEvent(new ErrorEventArgs(Name, "Timeout")); }
            public void Moved() { if (MotionCompleteEvent != null) MotionCompleteEvent(new MotionCompleteEventArgs(Name)); }
            /// <summary>
            /// Raises without a null check, so it is only called after Init has attached the
            /// control.
            /// </summary>
            public void Params(double velocity) { MotionAxisParameterUpdateEvent(new MotionAxisParameterUpdateEventArgs(0, velocity)); }
        }

        /// <summary>Runs the action while a timer closes each form it opens; returns their captions.</summary>
        static string Closing(Form host, Action action)
        {
            // The same closing timer as in PressOk, for any action on the host.
            var seen = new List<string>();
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) { seen.Add(f.Text); f.Close(); } };
                t.Start();
                action();
            }
            return string.Join(",", seen);
        }

        [Fact]
        public void AxisHomeAndMoveClicksLeaveOneHandlerAndNoneWhenObstructed()
        {
            var axis = new Axis { Name = "X", CheckObstructed = "Jam" };
            var c = new AxisManualControl();
            c.Init(axis);
            using (var host = Rig.Host(c))
            {
                Rig.Find<CheckBox>(c, "chkbxMotionComplete").Checked = false;
                Button home = Rig.Find<Button>(c, "btnHome"), move = Rig.Find<Button>(c, "btnGoCommandMove");
                // While the axis is obstructed, both buttons show only the obstruction box, which
                // the timer closes.
                Assert.Equal("Error: Axis Obstruction", Closing(host, home.PerformClick));
                Assert.Equal("Error: Axis Obstruction", Closing(host, move.PerformClick));
                // No handlers are attached, so the completion and the error below cause no Stop,
                // and Stops stays at 0.
                axis.Moved();
                axis.Error();
                Assert.Equal(0, axis.Stops);
                axis.CheckObstructed = "";
                // Two Home clicks followed by one error add exactly one Stop, so the second click
                // leaves a single handler, not two.
                home.PerformClick();
                home.PerformClick();
                axis.Error();
                Assert.Equal(1, axis.Stops);
                // Likewise, two Move clicks and one completion add one more Stop, making 2.
                move.PerformClick();
                move.PerformClick();
                axis.Moved();
                Assert.Equal(2, axis.Stops);
            }
        }

        [Fact]
        public void AxisSpeedSliderIsSeededFromNegativeOrTooHighVelocityWithoutError()
        {
            var axis = new Axis { Name = "X", CheckObstructed = "" };
            var c = new AxisManualControl();
            c.Init(axis);
            using (var host = Rig.Host(c))
            {
                var slider = Rig.Find<TrackBar>(c, "trackBarVelocity");
                // A negative velocity must seed the slider without an error box; the slider reads
                // 50 afterwards.
                Assert.Equal("", Closing(host, () => axis.Params(-25)));
                Assert.Equal(50, slider.Value);
                // Reset so that the next assertion shows the second update moved the slider.
                slider.Value = 0;
                // 75 is above MaxVelocity 50 and still opens no box; the slider ends at 100.
                Assert.Equal("", Closing(host, () => axis.Params(75)));
                Assert.Equal(100, slider.Value);
            }
        }

        [Fact]
        public void NumericEditStepsWithinRangeAndTruncatesToInt()
        {
            var n = new BigButtonNumericEdit();
            using (Rig.Host(n))
            {
                n.NumericUpDownControl.Maximum = 10;
                // 9.7 is kept, yet GetIntValue truncates it to 9 rather than rounding it to 10.
                n.SetValue(9.7);
                Assert.Equal(9, n.GetIntValue());
                // Up from 9.7 stops at the Maximum, 10.0; Down then gives 9.
                Rig.Find<Button>(n, "btnUp").PerformClick();
                Assert.Equal(10.0, n.GetDoubleValue());
                Rig.Find<Button>(n, "btnDown").PerformClick();
                Assert.Equal(9, n.GetIntValue());
                // A value above Maximum throws instead of being clamped.
                Assert.Throws<ArgumentOutOfRangeException>(() => n.SetValue(11));
            }
        }
    }
}
