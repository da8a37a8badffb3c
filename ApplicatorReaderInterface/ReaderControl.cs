/*
 * Wraps a Speedway reader. The constructor stores the address, transmit power and antenna setting,
 * Connect brings the reader to a configured state, and the remaining members pass inventory, power
 * and write requests through. Connect must succeed first, since those members call the reader
 * object it creates. WritePCAndEPC writes the protocol-control word and the EPC in one Gen2 write,
 * retrying on failure, and records in WriteAttempts how many attempts it took.
 */
using System;
using System.Linq;
using NorthernApex;
using NorthernApex.Utility;
using NorthernApex.Utility.Delegates;
using NorthernApex.RFID.Utils;
using NorthernApex.RFID.Impinj;

namespace ApplicatorReaderInterface {
    public class ReaderControl {
        private string mSpeedwayIPAddress;

        private double mSpeedwayTxPower_dBm;

        private byte mSpeedwayAntennas;

        /// <summary>
        /// Attempts made by the most recent WritePCAndEPC call; that call resets it to 0 when it
        /// starts.
        /// </summary>
        private int mWriteAttempts;

        protected Speedway mSpeedway;

        public ReaderControl(string SpeedwayIPAddress, double SpeedwayTxPower_dBm, byte SpeedwayAntennas) {
            this.mWriteAttempts = 0;

            this.mSpeedwayIPAddress = SpeedwayIPAddress;
            this.mSpeedwayTxPower_dBm = SpeedwayTxPower_dBm;
            this.mSpeedwayAntennas = SpeedwayAntennas;
        }

        /// <summary>
        /// Runs a chain of setup steps, each only when every earlier step returned true, and
        /// returns false at the first failure or when the connection does not come up. The reader
        /// is booted only when it reports Disabled, and given the North American region only when
        /// it reports ReadyNoRegion.
        /// </summary>
        public bool Connect() {
            bool ok = false;

            // The Speedway object is kept and reused across Connect calls.
            if ((this.mSpeedway == null)) {
                this.mSpeedway = new Speedway();
            }

            this.mSpeedway.Connect(this.mSpeedwayIPAddress);

            if ((this.mSpeedway.IsConnected)) {
                ModemStates speedwayState = default(ModemStates);

                ok = this.mSpeedway.GetState(ref speedwayState);

                if ((ok == true && speedwayState == ModemStates.Disabled)) {
                    ok = this.mSpeedway.BootModemAndWait();
                }

                if ((ok == true)) {
                    // Reads the state again so the region check sees the state after any boot.
                    ok = this.mSpeedway.GetState(ref speedwayState);
                }

                if ((ok == true && speedwayState == ModemStates.ReadyNoRegion)) {
                    ok = this.mSpeedway.SetRegulatoryRegionAndWait(RegulatoryRegion.NAmer);
                }

                if ((ok == true)) {
                    // Get Tag Reporting...
                    ok = this.mSpeedway.SetInventoryReport(false, true);
                }

                if ((ok == true)) {
                    ok = this.mSpeedway.SetGen2Params(SessionCode.S2, AutoSetCode.Static2, ModeIdCode.MarisCIG2PIE8Rfc4164SingleTag, InventorySearchModeCode.Normal);
                }

                if ((ok == true)) {
                    byte pwr = Mach1Misc.TxPowerdBmToByte(this.mSpeedwayTxPower_dBm);
                    ok = this.mSpeedway.SetTxPower(pwr);
                }

                byte nAnts = this.mSpeedwayAntennas;
                if ((ok == true)) {
                    ok = this.mSpeedway.SetAntenna(nAnts);
                }

                if ((ok == true)) {
                    ok = this.mSpeedway.GetAntenna(ref nAnts);
                }

                if ((ok == true)) {
                    // Removing the handler before adding it keeps it attached once, even when
                    // Connect runs more than once.
                    this.mSpeedway.AntennaAlert -= this.mSpeedway_AntennaAlert;
                    this.mSpeedway.AntennaAlert += this.mSpeedway_AntennaAlert;
                }

            }           

            return ok;
        }

        /// <summary>
        /// Returns true only when a connected reader was disconnected; false means nothing was
        /// done.
        /// </summary>
        public bool Disconnect() {
            bool ok = false;

            if ((this.mSpeedway != null && this.mSpeedway.IsConnected)) {
                this.mSpeedway.Disconnect();
                ok = true;
            }

            return ok;
        }

        public int WriteAttempts {
            get {
                return mWriteAttempts;
            }
        }
        
        /// <summary>
        /// Stores the new power and sends it at once, so Connect must already have created the
        /// reader.
        /// </summary>
        public double AntennaPower {
            set {
                this.mSpeedwayTxPower_dBm = value;
                this.mSpeedway.SetTxPower(Mach1Misc.TxPowerdBmToByte(this.mSpeedwayTxPower_dBm));
            }
        }
        
        public bool SetInventoryReport(bool ReportTagWhenAdded) {
            return this.mSpeedway.SetInventoryReport(1, 1, (byte)(ReportTagWhenAdded ? 1 : 0), 255, 0, 0, 255);
        }
        
        public bool Inventory() {
            return this.mSpeedway.Inventory();
        }
        
        public bool InventoryWithHaltOnEPCPC(ushort Value, byte Compare) {
            return this.mSpeedway.InventoryWithHaltFilterA(1, 1, 65535, Value, Compare);
        }
        
        public InventoryNtf GetNextInventoryNtf() {
            return this.mSpeedway.GetNextInventoryNtf(0);
        }
        
        public bool InventoryContinue() {
            return this.mSpeedway.InventoryContinue();
        }
        
        public bool ModemStopAndWait() {
            return this.mSpeedway.ModemStopAndWait();
        }
        
        /// <summary>
        /// InvNtf is used only by the failure log, which shows the tag's current PC and EPC beside
        /// the values that were to be written.
        /// </summary>
        public bool WriteToHaltedTag(InventoryNtf InvNtf, ushort Gen2PCWriteValue, ushort[] EPCValue, int MaxWriteAttempts = 3) {
            bool ok;

            ok = this.WritePCAndEPC(Gen2PCWriteValue, EPCValue, MaxWriteAttempts);
            if ((ok != true)) {
                AppLogger.LogMsg(AppLogger.LogLevel.Error, "WriteToHaltedTag: Failed to Write Tag Data: {0:X4} / {1} => {2:X4} / {3}", InvNtf.Gen2PC, ArrayEx.AsString(InvNtf.EPC, "X4", ""), Gen2PCWriteValue, ArrayEx.AsString(EPCValue, "X4", ""));
            }

            return ok;
        }
        
        /// <summary>
        /// Writes [PC, EPC...] to bank 1 starting at word 1, which is where Gen2 EPC memory holds
        /// the PC, so one write covers both. Returns false at once if the write cannot be sent or
        /// GetTagWriteNtf returns null. Other failures are retried until MaxWriteAttempts is
        /// reached.
        /// </summary>
        public bool WritePCAndEPC(ushort Gen2PC, ushort[] EPC, int MaxWriteAttempts = 3) {
            ushort[] Data;
            ushort RowAddr = 1;
            byte MemBank = 1;

            bool inLoop;
            bool wasCancelled;
            bool writeOK;

            TagWriteNtf twNtf;
            bool ok;

            Data = ArrayEx.Join(new ushort[1] { Gen2PC }, EPC);
            
            // Raising values below 1 to 1 makes sure at least one attempt is made.
            if ((MaxWriteAttempts < 1)) {
                MaxWriteAttempts = 1;
            }

            writeOK = false;
            wasCancelled = false;
            this.mWriteAttempts = 0;

            inLoop = true;
            while (inLoop == true) {
                this.mWriteAttempts = checked(this.mWriteAttempts+1);

                try {
                    // Send the write
                    ok = this.mSpeedway.TagWrite(MemBank, RowAddr, Data);
                    if ((ok != true)) {
                        AppLogger.LogMsg(AppLogger.LogLevel.Error, "WritePCAndEPC: Error Writing Tag Data");
                        return false;
                    }

                    // Get the Response
                    twNtf = this.mSpeedway.GetTagWriteNtf(1000);
                    if ((twNtf == null)) {
                        // This is more of a Communcations Failure....
                        AppLogger.LogMsg(AppLogger.LogLevel.Critical, "WritePCAndEPC: Tag Write Ntf Was NOT Received!");
                        return false;
                    }

                    switch (twNtf.WriteResult) {
                        case TagWriteNtf.WriteResultCode.Success:
                            writeOK = true;
                            break;
                        case TagWriteNtf.WriteResultCode.InsufficientPower:
                            // Still Have Data To Send, try resending the rest of the data...
                            AppLogger.LogMsg(AppLogger.LogLevel.Error, "WritePCAndEPC: Tag Write Failed: {0}", twNtf);

                            // Need to adjust the data for what got written, and set the Row address...
                            int ErrorUnwrittenLength = Data.Length - (twNtf.ErrorRowAddress - RowAddr);
                            // Words before ErrorRowAddress were already written, so they are
                            // dropped and the next attempt starts there. For example, 7 words from
                            // row 1 failing at row 4 leave 7 - 3 = 4 words to send from row 4.
                            Array.ConstrainedCopy(Data, twNtf.ErrorRowAddress - RowAddr, Data, 0, ErrorUnwrittenLength);
                            Array.Resize(ref Data, ErrorUnwrittenLength);
                            RowAddr = twNtf.ErrorRowAddress;
                            break;
                        case TagWriteNtf.WriteResultCode.HaltRequeste:
                            // This means that the Emulator didn't get the PC & EPC in before the Speedway Status...
                            AppLogger.LogMsg(AppLogger.LogLevel.Error, "WritePCAndEPC: Tag Write Failed: {0}", twNtf);
                            // The same data is sent again on the next pass.
                            break;
                        default:
                            // Some other error occured...
                            AppLogger.LogMsg(AppLogger.LogLevel.Error, "WritePCAndEPC: Tag Write Failed: {0}", twNtf);
                            break;
                    }
                }
                catch (Exception ex) {
                    // An exception counts as a failed attempt, and the loop goes on.
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "WritePCAndEPC: Exception: {0}", ex.Message);
                }
                // This runs after the result is known, so a success on the final attempt still
                // returns true.
                if (this.mWriteAttempts >= MaxWriteAttempts) {
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "WritePCAndEPC: Aborting After {0} Attempts", this.WriteAttempts);
                    wasCancelled = true;
                }

  
                if (writeOK == true | wasCancelled == true) {
                    inLoop = false;
                }
            }

            return writeOK;
        }
        
        private void mSpeedway_AntennaAlert(Speedway sender, AntennaAlertNtf Ntf) {
            AppLogger.LogMsg(AppLogger.LogLevel.Error, "AntennaAlertNtf: {0}", Ntf);
        }
    }
}
