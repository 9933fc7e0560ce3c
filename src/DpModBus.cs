/*
 * Talks to a DP BOX over a connected Bluetooth socket and turns its binary replies into readings
 * for the selected instrument type. SelectCR300Prog drains pending input and sends a fixed message
 * for that type. The caller then polls VerifyIncomingData, which first waits for a reply
 * containing a fixed pattern and, once seen, switches into reading mode, where each poll parses
 * one frame checked by a Modbus RTU CRC. Decoded values land in public fields that callers read
 * directly. Most failures are logged through ObjError and returned as false, NaN or zero instead
 * of being thrown.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Views;
using Java.Util;
using System;
using System.IO;
using Android.OS;


namespace DpBoxReader
{
    /// <summary>
    /// Holds both the protocol state and the latest decoded values; the code here never sets
    /// GetReadings back to false, so once confirmed an instance stays in reading mode.
    /// </summary>
    class DpModBus
    {
        /// <summary>
        /// Set together with GetReadings when the confirmation reply is seen.
        /// </summary>
        public bool CR300ProgSel = false;
        public float VolumeReading = 0f;
        public float PressureReading = 0f;
        public float OldPressureReading = 0f;
        public float Near = 0f;
        public float Far = 0f;
        public float D1 = 0f;
        public float D2 = 0f;
        public float D3 = 0f;
        public float DAvg = 0f;
        public float Dref = 0f;
        /// <summary>
        /// DrefFirstReading minus the latest valid Dref; kept so frames whose Dref decodes as NaN
        /// can still be corrected.
        /// </summary>
        public float DmpHzOffSet = 0f;
        /// <summary>
        /// Baseline for the DMP offset; while it is zero or NaN no offset is applied.
        /// </summary>
        public float DrefFirstReading = 0F;
        public float OldD1 = 0f;
        public float OldD2 = 0f;
        public float OldD3 = 0f;
        public float OldDAvg;
        public string Symbole = "";
        /// <summary>
        /// True after the first frame that computed an offset from a nonzero baseline.
        /// </summary>
        public bool DrefAquired = false;
        public float DPBoxBatt = 0F;
        public float Temperature = 0F;
        public float OldTemperature;
        public string OldTimeStamp;
        /// <summary>
        /// Phase flag: false while waiting for the confirmation reply, true once readings are
        /// expected.
        /// </summary>
        public bool GetReadings = false;
        /// <summary>
        /// True from confirmation until the first frame that passes the CRC check.
        /// </summary>
        public bool NoValidData = false;
        private objXml MyXml;
        private ObjRounding MyRounding;
        private ObjError MyError;
        Activity CurentContext;
        /// <summary>
        /// Type string that chooses both the outgoing selection message and how frames are decoded.
        /// </summary>
        private string StrUnitType;
        System.IO.Stream inStream;
        /// <summary>
        /// Spinner dialog bound to the Activity; its text comes from HourGlassMess codes.
        /// </summary>
        public ProgressDialog BTConnProg;

        /// <summary>
        /// Sets the dialog text to code 1 and reads the instrument type once; SelectCR300Prog reads
        /// it again later.
        /// </summary>
        public DpModBus(Activity DpContext)
        {
            try
            {
                MyXml = new objXml();
                MyRounding = new ObjRounding("");
                MyError = new ObjError();
                CurentContext = DpContext;
                BTConnProg = new ProgressDialog(CurentContext);
                BTConnProg.Indeterminate = true;
                BTConnProg.SetProgressStyle(ProgressDialogStyle.Spinner);
                HourGlassMess(1);
                BTConnProg.SetCancelable(true);
                StrUnitType = MyXml.GetSelectedDPType();
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "Const", ex.Message, ex.Source);

            }

        }
        /// <summary>
        /// Non-blocking poll: IsDataAvailable keeps Read from blocking when the device has sent
        /// nothing, in which case it returns false.
        /// </summary>
        public Boolean VerifyIncomingData(BluetoothSocket btSocket)
        {
            try
            {
                inStream = btSocket.InputStream;
                if (System.IO.AndroidExtensions.IsDataAvailable(inStream).Equals(true))
                {
                    if (GetReadings.Equals(false))
                    {
                        // Until confirmation, each buffered chunk is consumed looking for the
                        // pattern; a chunk without it is discarded and the call returns false.
                        if (ModBusConfirmation(inStream))
                        {
                            NoValidData = true;
                            CR300ProgSel = true;
                            HourGlassMess(3);
                            // From here on, each call goes straight to ReadingsReception.
                            GetReadings = true;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return ReadingsReception(inStream);
                }
                else
                    return false;
            }
            catch(Exception ex)
            {
                MyError.NewEntry("DpModBus", "VerifyIncomingData", ex.Message, ex.Source);
                return false;
            }
        }
        /// <summary>
        /// Reads one chunk and decodes it only if the CRC matches; it returns true only for such a
        /// frame and leaves every reading field unchanged otherwise.
        /// </summary>
        Boolean ReadingsReception(System.IO.Stream mStream)
        {
            try
            {
                // Read fills at most 100 bytes, so ToUInt16 at index 99 below still finds byte 100
                // inside the array.
                byte[] mBuffer = new byte[101];
                int DataLength = mStream.Read(mBuffer, 0, mBuffer.Length - 1);
                Boolean RetVal = false;
                string str1 = "";
                for (int i = 0; i < DataLength; i++)
                {
                    str1 +=BitConverter.ToUInt16(mBuffer, i).ToString("X") + "-";
                }
                // CRC of bytes 0 to 42 against the 16-bit value at 43 and 44, read in host byte
                // order, which on little-endian devices takes byte 43 as the low byte. A short
                // read leaves zeros in the unread part of the fresh buffer.
                if (ModRTU_CRC(mBuffer, 43).Equals(BitConverter.ToUInt16(mBuffer, 43)).Equals(true))
                {
                    hGlassHide();
                    NoValidData = false;
                    RetVal = true;
                    // Battery is the float at offset 3 and temperature the float at 7, each
                    // rounded to one decimal.
                    DPBoxBatt = (float)Convert.ToDouble(Byte2Float(mBuffer, 3));
                    DPBoxBatt = (float)Math.Round(DPBoxBatt, 1);

                    Temperature = (float)Convert.ToDouble(Byte2Float(mBuffer, 7));
                    Temperature = (float)Math.Round(Temperature, 1);

                    // Pressure always comes from offset 11. Volume comes from 15 for TEXAM and
                    // PROBEX. DMP reads Dref at 15 and displacements at 27, 19 and 23. GOODMAN
                    // JACK reads 27 and 19. An unknown type updates only battery and temperature.
                    switch (StrUnitType)
                    {
                        case "TEXAM":
                            PressureReading = MyRounding.Pressure(Byte2Float(mBuffer, 11));
                            VolumeReading = MyRounding.Volume(Byte2Float(mBuffer, 15));
                            break;
                        case "PROBEX":
                            PressureReading = MyRounding.Pressure(Byte2Float(mBuffer, 11));
                            VolumeReading = MyRounding.Volume(Byte2Float(mBuffer, 15));
                            break;
                        case "DMP":
                            Dref = Byte2Float(mBuffer, 15);
                            // If Dref is NaN, the last offset is reused when one was acquired;
                            // otherwise the raw values are passed.
                            if (!float.IsNaN(Dref))
                            {
                                Dref = MyRounding.HzRounding(Dref);
                                if ((!DrefFirstReading.Equals(0) && !float.IsNaN(DrefFirstReading)))
                                {
                                    DrefAquired = true;
                                    // Example: a baseline of 1000.0 and a Dref of 998.5 give an
                                    // offset of 1.5, added to each of the three values before they
                                    // go to Displacement.
                                    DmpHzOffSet = DrefFirstReading - Dref;
                                    MyRounding.Displacement(Byte2Float(mBuffer, 27) + DmpHzOffSet, Byte2Float(mBuffer, 19) + DmpHzOffSet, Byte2Float(mBuffer, 23) + DmpHzOffSet, true);
                                }
                                else
                                    MyRounding.Displacement(Byte2Float(mBuffer, 27), Byte2Float(mBuffer, 19), Byte2Float(mBuffer, 23), true);
                            }
                            else if (DrefAquired)
                                MyRounding.Displacement(Byte2Float(mBuffer, 27) + DmpHzOffSet, Byte2Float(mBuffer, 19) + DmpHzOffSet, Byte2Float(mBuffer, 23) + DmpHzOffSet, true);
                            else
                                MyRounding.Displacement(Byte2Float(mBuffer, 27), Byte2Float(mBuffer, 19), Byte2Float(mBuffer, 23), true);

                            // Displacement leaves its results on MyRounding, and they are copied
                            // out here.
                            D1 = MyRounding.D1;
                            D2 = MyRounding.D2;
                            D3 = MyRounding.D3;
                            DAvg = MyRounding.DAvg;
                            PressureReading = MyRounding.Pressure(Byte2Float(mBuffer, 11));
                            break;
                        case "GOODMAN JACK":
                            PressureReading = MyRounding.Pressure(Byte2Float(mBuffer, 11));
                            // The third value is fixed at 0 and the flag is false; only D1 and D2
                            // are copied out, as Near and Far.
                            MyRounding.Displacement(Byte2Float(mBuffer, 27), Byte2Float(mBuffer, 19),0, false);
                            Near = MyRounding.D1;
                            Far = MyRounding.D2;
                            break;
                    }
                }
                return RetVal;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "ReadingsReception", ex.Message, ex.Source);
                return false;
            }

        }

        /// <summary>
        /// Consumes one chunk and turns it into hex text from overlapping 16-bit words at each byte
        /// index, with no separators or zero padding. The fixed pattern is matched anywhere in that
        /// text, so it must use the same format.
        /// </summary>
        Boolean ModBusConfirmation(System.IO.Stream mStream)
        {
            try
            {
                string PROBEXConfirm = "100110120012200E102CDE1CD";
                string strConfirm = "";
                byte[] mBufferC = new byte[101];
                int DataLengthC = mStream.Read(mBufferC, 0, mBufferC.Length - 1);
                for (int i = 0; i < DataLengthC; i++)
                {
                    strConfirm +=BitConverter.ToUInt16(mBufferC, i).ToString("X");
                }
                if (strConfirm.Contains(PROBEXConfirm))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "ModBusConfirmation", ex.Message, ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Call before polling VerifyIncomingData: leftover input is drained in 100-byte reads so
        /// it can't be taken for the confirmation. Then one fixed 13-byte message chosen by type is
        /// sent; an unknown type sends nothing.
        /// </summary>
        public void SelectCR300Prog(BluetoothSocket btSocket)
        {
            try
            {
                // Reading the type again means a selection changed since construction also changes
                // how later frames are decoded.
                objXml MyXml = new objXml();
                StrUnitType = MyXml.GetSelectedDPType();
                inStream = btSocket.InputStream;
                while (System.IO.AndroidExtensions.IsDataAvailable(inStream)) inStream.Read(new byte[100], 0, 100);
                switch (StrUnitType)
                {
                    case "PROBEX":
                        byte[] PROBEXData = new byte[13] { 0x01, 0x10, 0x00, 0x12, 0x00, 0x02, 0x04, 0x3F, 0x80, 0x00, 0x00, 0x7E, 0x86 };
                        writeData(btSocket, PROBEXData);
                        break;
                    case "TEXAM":
                        byte[] TEXAMData = new byte[13] { 0x01, 0x10, 0x00, 0x12, 0x00, 0x02, 0x04, 0x40, 0x00, 0x00, 0x00, 0x66, 0xBA };
                        writeData(btSocket, TEXAMData);
                        break;
                    case "DMP":
                        byte[] DMPData = new byte[13] { 0x01, 0x10, 0x00, 0x12, 0x00, 0x02, 0x04, 0x40, 0x40, 0x00, 0x00, 0x67, 0x6E };
                        writeData(btSocket, DMPData);
                        break;
                    case "GOODMAN JACK":
                        byte[] GOODMANData = new byte[13] { 0x01, 0x10, 0x00, 0x12, 0x00, 0x02, 0x04, 0x40, 0x80, 0x00, 0x00, 0x67, 0x52 };
                        writeData(btSocket, GOODMANData);
                        break;
                }
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "SelectCR300Prog", ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Writes the whole buffer; a failed write is only logged, so callers see no error.
        /// </summary>
        void writeData(BluetoothSocket btSocket, byte[] msgBuffer)
        {
            try
            {
                System.IO.Stream stream = null;
                stream = btSocket.OutputStream;
                stream.Write(msgBuffer, 0, msgBuffer.Length);
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "writeData", ex.Message, ex.Source);
            }
        }

        /// <summary>
        /// Modbus RTU CRC-16: starts at 0xFFFF and, for each byte, shifts out eight bits, XORing
        /// 0xA001 whenever the dropped bit is 1. With len 0 it returns 0xFFFF.
        /// </summary>
        ushort ModRTU_CRC(byte[] buf, int len)
        {
            try
            {
                ushort crc = 0xFFFF;
                for (int pos = 0; pos < len; pos++)
                {
                    crc = (UInt16)(crc ^ (UInt16)buf[pos]);    // XOR byte into least sig. byte of crc

                    for (int i = 8; i != 0; i--)
                    {    // Loop over each bit
                        if ((crc & 0x0001) != 0)
                        {      // If the LSB is set
                            crc >>= 1;                    // Shift right and XOR 0xA001
                            crc ^= 0xA001;
                        }
                        else          // Else LSB is not set
                            crc >>= 1;                    // Just shift right
                    }
                }
                return crc;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "ModRTU_CRC", ex.Message, ex.Source);
                return 0;
            }
        }

        /// <summary>
        /// Reverses four big-endian bytes so BitConverter, reading in little-endian host order,
        /// decodes them. Example: 41 20 00 00 becomes 00 00 20 41, which is 10.0. An index past the
        /// buffer is logged and gives NaN.
        /// </summary>
        private float Byte2Float(byte[] mBuffer, int BeginAt)
        {
            try
            {
                float FinalVal = (float)0.0;
                byte[] MyFloat = new byte[4] { mBuffer[BeginAt + 3], mBuffer[BeginAt + 2], mBuffer[BeginAt + 1], mBuffer[BeginAt] };
                FinalVal = BitConverter.ToSingle(MyFloat, 0);
                return FinalVal;
            }
            catch (Exception ex)
            {
                MyError.NewEntry("DpModBus", "Byte2Float", ex.Message, ex.Source);
                return float.NaN;
            }
        }
        /// <summary>
        /// Sets the text before showing, so the dialog opens with the requested message; errors are
        /// swallowed.
        /// </summary>
        public void hGlassShow(int Messages)
        {
            try
            {
                HourGlassMess(Messages);
                BTConnProg.Show();
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Called on the first valid frame; errors are swallowed.
        /// </summary>
        public void hGlassHide()
        {
            try
            {
                BTConnProg.Hide();
                BTConnProg.Cancel();
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Codes 1 to 3 map to connection stages, and code 2 inserts the type; any other code
        /// leaves the text unchanged.
        /// </summary>
        public void HourGlassMess(int Message)
        {
            try
            {
                switch (Message)
                {
                    case 1: // Connecting to DP BOX. Please wait...
                        BTConnProg.SetMessage("Connecting to DP BOX. Please wait...");
                        break;
                    case 2: // Configuring DP BOX For [TYPE] Readings
                        BTConnProg.SetMessage("Configuring DP BOX For " + StrUnitType + " Readings");
                        break;
                    case 3: // Waiting for Initial Reading
                        BTConnProg.SetMessage("Waiting for Initial Reading");
                        break;
                }
            }
            catch (Exception ex) { }
        }
    }
}
