/*
 * Simulates a projector with no device attached: it fills inherited CProjectorData state with
 * fixed values and then changes that state the way command responses would. CreateOfflineProjector
 * is the entry point. It records the three model bytes, sets three fixed MAC addresses and picks
 * one preset method. The preset writes the names, input selection, mute and running states, the
 * gain ranges in m_GainCollection, and zeroed lamp, filter and error counters. The CommandSet
 * methods then each change a few fields, so CreateOfflineProjector must run first; until then the
 * fields hold whatever CProjectorData starts them with.
 */
using System;
using System.Runtime.InteropServices;

namespace PJData
{
    /// <summary>
    /// Declares no fields of its own; every m_ member written here comes from CProjectorData.
    /// </summary>
    public class COfflineProjector : CProjectorData, IDisposable
    {
        /// <summary>
        /// Sets nothing; all state is written by CreateOfflineProjector and the CommandSet methods.
        /// </summary>
        public COfflineProjector()
        {
        }

        /// <summary>
        /// Has nothing to release, and Dispose() suppresses it once called.
        /// </summary>
        ~COfflineProjector()
        {
        }

        #region Class Methods for this VT80 Projector Class

        #region SpecialCases

        /// <summary>
        /// Preset with 0..63 ranges and a starting value of 32 for the five picture gains, and a
        /// 0..31 volume that starts at 0. Gain entries whose ID is not listed in the switch keep
        /// their existing values.
        /// </summary>
        protected void CreateNP2000()
        {
            this.m_LastProjectorName = "NP2000 Series";
            // Placeholder texts for the signal name, frequencies and sync polarity, since no input
            // signal is simulated.
            this.m_LastSignalName = "No Signal";
            this.m_LastFreqH = "---";
            this.m_LastFreqV = "---";
            this.m_LastSyncPol = "---";
            // Input signal 1 maps to source 1, slot 1 under the arithmetic in
            // CommandSetInputTerminal, so these three values agree with each other.
            this.m_LastInputSignal = 1;
            this.m_LastInputSource = 1;
            this.m_LastInputSlot = 1;
            this.m_LastInputTerminal = 0;
            this.m_LastPictureMuteState = 0;
            this.m_LastSoundMuteState = 0;
            this.m_LastOSDMuteState = 0;
            // Running state 4 with running sense 2 is the same pair that CommandSetPower writes
            // for status 1.
            this.m_LastRunningState = 4;
            this.m_LastConnectState = 0;
            this.m_LastExMode = 0;

            // The field writes inside this foreach compile only if GAIN_INFO is a reference type,
            // so each assignment changes the entry held in m_GainCollection itself. Entries are
            // matched by ID alone, so every subcategory of one gain gets the same values.
            foreach (GAIN_INFO TmpGain in this.m_GainCollection)
            {
                switch (TmpGain.ID)
                {
                    case GAIN_ID.GID_BRIGHTNESS:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 32;
                        // Center action is on, and the center value equals the start value 32: the
                        // midpoint 31.5 of 0..63, rounded up.
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 32;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_CONTRAST:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 32;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 32;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_COLOR:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 32;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 32;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_HUE:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 32;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 32;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_SHARPNESS:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 32;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 32;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_VOLUME:
                        TmpGain.intMin = 0;
                        // Volume has a narrower 0..31 range, starts at its minimum and has center
                        // action off (intCenterAct 0).
                        TmpGain.intMax = 31;
                        TmpGain.intCurrent = 0;
                        TmpGain.intCenterAct = 0;
                        TmpGain.intCenterVal = 0;
                        TmpGain.intStatus = 2;
                        break;
                }
            }

            // All lamp, second-lamp, filter and error counters start at zero, and so do the lamp
            // and filter display-type bytes.
            this.m_lngLampHourMeter = 0;
            this.m_lngLampWarnTime = 0;
            this.m_lngLampProtectTime = 0;
            this.m_lngFilterUsage = 0;
            this.m_lngFilterWarnTime = 0;
            this.m_lngLampRemainTime = 0;
            this.m_lngLampRemainPercent = 0;

            this.m_bytDspLamp2Type = 0;

            this.m_lngLamp2HourMeter = 0;
            this.m_lngLamp2WarnTime = 0;
            this.m_lngLamp2ProtectTime = 0;
            this.m_lngLamp2RemainTime = 0;
            this.m_lngLamp2RemainPercent = 0;

            this.m_bytDspLampType = 0;
            this.m_bytDspFilterType = 0;

            this.m_LastModelName = "NP2000";

            this.m_lngErrorSts = 0;
            this.m_srtDmdErrorSts = 0;
            this.m_bytSwErrorSts = 0;
            this.m_bytPcErrorSts = 0;
            this.m_lngOtherErrorSts = 0;

            this.m_bytRunningSense = 2;
            // Screen number 1, not frozen; CommandSetFreeze is the only method here that later
            // changes the freeze flag.
            this.m_bytScnNo = 1;
            this.m_blnFreezed = false;
        }

        protected void CreateLT265()
        {
        }

        protected void CreateLT30()
        {
        }

        protected void CreateLT380()
        {
        }

        protected void CreateNP60()
        {
        }

        protected void CreateVT80()
        {
        }

        protected void CreateVT90()
        {
        }

        protected void CreateWT610()
        {
        }

        #endregion
        #region Typical VT v8 and v9 as default acceptor
        /// <summary>
        /// Default preset: CreateOfflineProjector applies it for every model-byte combination
        /// except model ID 18, year 9, type 0. Its values match the year-9 preset below except for
        /// the two name strings.
        /// </summary>
        protected void CreateNP3150()
        {
            this.m_LastProjectorName = "NP3150 Series";
            this.m_LastSignalName = "No Signal";
            this.m_LastFreqH = "---";
            this.m_LastFreqV = "---";
            this.m_LastSyncPol = "---";
            this.m_LastInputSignal = 1;
            this.m_LastInputSource = 1;
            this.m_LastInputSlot = 1;
            this.m_LastInputTerminal = 0;
            this.m_LastPictureMuteState = 0;
            this.m_LastSoundMuteState = 0;
            this.m_LastOSDMuteState = 0;
            this.m_LastRunningState = 4;
            this.m_LastConnectState = 0;
            this.m_LastExMode = 0;

            foreach (GAIN_INFO TmpGain in this.m_GainCollection)
            {
                switch (TmpGain.ID)
                {
                    case GAIN_ID.GID_BRIGHTNESS:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_CONTRAST:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_COLOR:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_HUE:
                        // Hue is signed, running -50..50, and both starts and is centered at 0.
                        TmpGain.intMin = -50;
                        TmpGain.intMax = 50;
                        TmpGain.intCurrent = 0;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 0;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_SHARPNESS:
                        // Sharpness starts at its minimum, 0, which is also its center value.
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 0;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 0;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_VOLUME:
                        // Volume runs 0..63 and starts at 10; intCenterVal is 10, but center
                        // action is off.
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 10;
                        TmpGain.intCenterAct = 0;
                        TmpGain.intCenterVal = 10;
                        TmpGain.intStatus = 2;
                        break;
                }
            }

            this.m_lngLampHourMeter = 0;
            this.m_lngLampWarnTime = 0;
            this.m_lngLampProtectTime = 0;
            this.m_lngFilterUsage = 0;
            this.m_lngFilterWarnTime = 0;
            this.m_lngLampRemainTime = 0;
            this.m_lngLampRemainPercent = 0;

            this.m_bytDspLamp2Type = 0;

            this.m_lngLamp2HourMeter = 0;
            this.m_lngLamp2WarnTime = 0;
            this.m_lngLamp2ProtectTime = 0;
            this.m_lngLamp2RemainTime = 0;
            this.m_lngLamp2RemainPercent = 0;

            this.m_bytDspLampType = 0;
            this.m_bytDspFilterType = 0;

            this.m_LastModelName = "NP3150";

            this.m_lngErrorSts = 0;
            this.m_srtDmdErrorSts = 0;
            this.m_bytSwErrorSts = 0;
            this.m_bytPcErrorSts = 0;
            this.m_lngOtherErrorSts = 0;

            this.m_bytRunningSense = 2;
            this.m_bytScnNo = 1;
            this.m_blnFreezed = false;
        }
        #endregion

        #region Typical VT v9
        /// <summary>
        /// Applied only for model ID 18, year 9, type 0. Every gain and counter value matches the
        /// default preset; only the projector and model names differ.
        /// </summary>
        protected void CreateNP905()
        {
            this.m_LastProjectorName = "NP905 Series";
            this.m_LastSignalName = "No Signal";
            this.m_LastFreqH = "---";
            this.m_LastFreqV = "---";
            this.m_LastSyncPol = "---";
            this.m_LastInputSignal = 1;
            this.m_LastInputSource = 1;
            this.m_LastInputSlot = 1;
            this.m_LastInputTerminal = 0;
            this.m_LastPictureMuteState = 0;
            this.m_LastSoundMuteState = 0;
            this.m_LastOSDMuteState = 0;
            this.m_LastRunningState = 4;
            this.m_LastConnectState = 0;
            this.m_LastExMode = 0;

            foreach (GAIN_INFO TmpGain in this.m_GainCollection)
            {
                switch (TmpGain.ID)
                {
                    case GAIN_ID.GID_BRIGHTNESS:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_CONTRAST:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_COLOR:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 50;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 50;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_HUE:
                        TmpGain.intMin = -50;
                        TmpGain.intMax = 50;
                        TmpGain.intCurrent = 0;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 0;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_SHARPNESS:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 100;
                        TmpGain.intCurrent = 0;
                        TmpGain.intCenterAct = 1;
                        TmpGain.intCenterVal = 0;
                        TmpGain.intStatus = 2;
                        break;
                    case GAIN_ID.GID_VOLUME:
                        TmpGain.intMin = 0;
                        TmpGain.intMax = 63;
                        TmpGain.intCurrent = 10;
                        TmpGain.intCenterAct = 0;
                        TmpGain.intCenterVal = 10;
                        TmpGain.intStatus = 2;
                        break;
                }
            }

            this.m_lngLampHourMeter = 0;
            this.m_lngLampWarnTime = 0;
            this.m_lngLampProtectTime = 0;
            this.m_lngFilterUsage = 0;
            this.m_lngFilterWarnTime = 0;
            this.m_lngLampRemainTime = 0;
            this.m_lngLampRemainPercent = 0;

            this.m_bytDspLamp2Type = 0;

            this.m_lngLamp2HourMeter = 0;
            this.m_lngLamp2WarnTime = 0;
            this.m_lngLamp2ProtectTime = 0;
            this.m_lngLamp2RemainTime = 0;
            this.m_lngLamp2RemainPercent = 0;

            this.m_bytDspLampType = 0;
            this.m_bytDspFilterType = 0;

            this.m_LastModelName = "NP905";

            this.m_lngErrorSts = 0;
            this.m_srtDmdErrorSts = 0;
            this.m_bytSwErrorSts = 0;
            this.m_bytPcErrorSts = 0;
            this.m_lngOtherErrorSts = 0;

            this.m_bytRunningSense = 2;
            this.m_bytScnNo = 1;
            this.m_blnFreezed = false;
        }

        #endregion

        #endregion

        #region Command Response Simulation Section

        /// <summary>
        /// Status 1 sets running state 4 and sense 2, the same pair the presets start with. Any
        /// other value, including 2 or a negative number, sets both to 0.
        /// </summary>
        public void CommandSetPower(int intStatus)
        {
            if (intStatus == 1)
            {
                this.m_LastRunningState = 4;
                this.m_bytRunningSense = 2;
            }
            else
            {
                this.m_LastRunningState = 0;
                this.m_bytRunningSense = 0;
            }
        }

        /// <summary>
        /// Stores the name exactly as given, with no length or null check.
        /// </summary>
        public void CommandSetProjectorName(String strName)
        {
            this.m_LastProjectorName = strName;
        }

        /// <summary>
        /// Stores the status with no range check; the sound and OSD mute setters below do the same.
        /// </summary>
        public void CommandSetPictureMute(int intStatus)
        {
            this.m_LastPictureMuteState = intStatus;
        }

        public void CommandSetSoundMute(int intStatus)
        {
            this.m_LastSoundMuteState = intStatus;
        }

        public void CommandSetOSDMute(int intStatus)
        {
            this.m_LastOSDMuteState = intStatus;
        }

        public void CommandSetFreeze(int intStatus)
        {
            // Only exactly 1 freezes; every other value clears the flag.
            this.m_blnFreezed = (intStatus == 1);
        }

        /// <summary>
        /// Maps a 1-based signal number onto sources of five slots each. Example: 7 gives intMod =
        /// 6 % 5 = 1, source = (7 - 1 - 1) / 5 + 1 = 2, slot 2. A value of 5 gives source 1, slot
        /// 5, and 6 starts source 2 at slot 1.
        /// </summary>
        public void CommandSetInputTerminal(int intStatus)
        {
            this.m_LastInputSignal = intStatus;
            // C# % keeps the sign of the dividend, so an input of 0 gives intMod -1, source (0 + 1
            // - 1) / 5 + 1 = 1 and slot 0.
            int intMod = (intStatus - 1) % 5;
            this.m_LastInputSource = (intStatus - intMod - 1) / 5 + 1;
            this.m_LastInputSlot = intMod + 1;
        }
        /// <summary>
        /// Every entry that matches both the ID and the subcategory is updated, because the loop
        /// does not stop at the first match; if nothing matches, nothing changes.
        /// </summary>
        public void CommandSetGain(GAIN_ID GainID, GAIN_SUBCAT SubCat, int intValue)
        {
            foreach (GAIN_INFO TmpGain in this.m_GainCollection)
            {
                if (TmpGain.ID == GainID && TmpGain.SubCat == SubCat)
                {
                    // Both bounds are inclusive; a value outside them is ignored without notice
                    // and the current value stays.
                    if (TmpGain.intMin <= intValue && TmpGain.intMax >= intValue)
                    {
                        TmpGain.intCurrent = intValue;
                    }
                }
            }
        }

        /// <summary>
        /// Each call allocates new MAC arrays, so a reference taken from an earlier call keeps
        /// pointing at the old bytes.
        /// </summary>
        public void CreateOfflineProjector(byte bytModelID, byte bytModelType, byte bytModelYear)
        {
            this.m_bytModelID = bytModelID;
            this.m_bytModelType = bytModelType;
            this.m_bytModelYear = bytModelYear;

            //Set MAC address
            m_MacAddress = new byte[6];
            m_MacAddress[0] = 0x01;
            m_MacAddress[1] = 0x23;
            m_MacAddress[2] = 0x45;
            m_MacAddress[3] = 0x67;
            m_MacAddress[4] = 0x89;
            m_MacAddress[5] = 0xAB;

            m_MacAddress2 = new byte[6];
            m_MacAddress2[0] = 0xFE;
            m_MacAddress2[1] = 0xDC;
            m_MacAddress2[2] = 0xBA;
            m_MacAddress2[3] = 0x98;
            m_MacAddress2[4] = 0x76;
            m_MacAddress2[5] = 0x54;

            m_MacAddress3 = new byte[6];
            m_MacAddress3[0] = 0x45;
            m_MacAddress3[1] = 0x67;
            m_MacAddress3[2] = 0x89;
            m_MacAddress3[3] = 0xAB;
            m_MacAddress3[4] = 0xCD;
            m_MacAddress3[5] = 0xEF;

            // All three addresses are reported as available once they are filled.
            m_blnMacAddressAvailable = true;
            m_blnMacAddress2Available = true;
            m_blnMacAddress3Available = true;

            // Only model ID 18 in year 9 with type 0 reaches the second preset. Example: (ID 18,
            // type 0, year 9) gets it, while (18, type 1, year 9), (18, any type, year 8) and (5,
            // type 0, year 9) all get the default preset.
            if (bytModelID == 18)	//VT-PJ
            {
                switch (bytModelYear)
                {
                    case 8:
                        CreateNP3150();
                        break;
                    case 9:
                        if (bytModelType == 0)
                        {
                            CreateNP905();
                        }
                        else
                        {
                            CreateNP3150();
                        }
                        break;
                    default:
                        CreateNP3150();
                        break;
                }
            }
            else
            {
                CreateNP3150();
            }
        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// Has nothing to release, whatever the argument is.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
        {
        }

        /// <summary>
        /// Runs Dispose(true), then suppresses the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
