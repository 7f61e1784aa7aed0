/*
 * Turns the projector's error bitmasks into user-facing messages looked up by key from
 * m_Resources. CommonErrSts returns a CPJErrorStatusList with one entry per set bit, each carrying
 * the bit and its message text. It picks a laser-specific table or a lamp-oriented common table
 * from the current profile. LtErrSts and MtErrSts instead return one string of messages joined by
 * a caller-supplied separator, and LtErrSts varies some messages by m_bytModelType. All three read
 * m_lngErrorSts and, when asked for new errors only, drop any bit also set in
 * m_lngErrorStsCurrent, so the result depends on what that field holds when they are called.
 */
using CommonLib;
using System.Data;

namespace PJData
{
	public partial class CProjectorDataThread : CProjectorData
	{
		#region Protected メソッド

		/// <summary>
		/// エラーステータスを文字列に変換(各入力機械毎に共通)
		/// </summary>
		/// <param name="blnNewErrorOnly">true 新規のエラーのみ / false 全てのエラー</param>
		/// <returns>エラーステータスの文字列化</returns>
		protected CPJErrorStatusList CommonErrSts(string strSepa, bool blnNewErrorOnly)
		{
			// Builds the list by testing each bit of local copies of the two status words and
			// appending one CPJErrorStatus per set bit. A status of 0, or one fully masked out
			// below, yields an empty list rather than null. The masking only changes the locals,
			// so the instance fields keep their values.
			CPJErrorStatusList colecErrStsList = new CPJErrorStatusList();
			// The detail word is read only on the laser path, and there only when ERRBIT15 is set
			// in the main word; the common path ignores it entirely.
			int lngErrorSts = this.m_lngErrorSts;
			int lngOtherErrorSts = this.m_lngOtherErrorSts;

			// In new-only mode a bit survives only if it is set in the status word and clear in
			// the matching "current" word. Example: m_lngErrorSts 0x0A with m_lngErrorStsCurrent
			// 0x02 leaves 0x08, so only the entry for value 8 is produced.
			if (blnNewErrorOnly == true)
			{
				//以前のエラーは結果を出力しないためにマスクする
				lngErrorSts = (lngErrorSts & ~this.m_lngErrorStsCurrent);
				// The detail word is masked against its own current word, independently of the
				// main word, so a new detail bit is still reported under an old ERRBIT15.
				lngOtherErrorSts = (lngOtherErrorSts & ~this.m_lngOtherErrorStsCurrent);
			}

			// Chooses the "Lamp1" wording for several lamp messages on the common path; it stays
			// false when no profile is loaded, which gives the single-lamp wording.
			bool blnLampRemain2Enable = false;

			// With no current profile both the laser check and the lamp flag are skipped, and
			// execution falls through to the common table below.
			if (this.m_CurrentProfile != null)
			{
				if (this.m_CurrentProfile.ReqRemainingLamp2TimeEnabled == true)
				{
					blnLampRemain2Enable = true;
				}
				// Laser profiles use their own table and return at the end of this block, so none
				// of the common-path messages are ever added for them, even for bits both tables
				// share.
				if (this.m_CurrentProfile.IsLaserBeam == true)
				{
					// Each test adds an entry whose ErrorStatus is exactly the bit tested, so
					// callers can map entries back to bits; entries come out in the order the bits
					// are tested here.
					if ((lngErrorSts & 1) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 1;
						// The laser table uses its own "…2" variants for cover and temperature
						// (and later fan), while the common path uses the plain keys for these bit
						// values, so the same bit reads differently per profile type.
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageCover2");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 2) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 2;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageTemperature2");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 4) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 4;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0102");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 8) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 8;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0103");
						colecErrStsList.Add(colErr);
					} 	
					if ((lngErrorSts & 16) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 16;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageFan2");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 32) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 32;
						// RemarkErrorMessageSystem is shared here by bit 32, ERRBIT17 and detail
						// bits 4 and 8, so several entries in one list can carry identical text.
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageSystem");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 64) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 64;
						// RemarkErrorMessageLight is used for 64, ERRBIT9 and ERRBIT29; any code
						// that removes duplicates or matches entries should compare ErrorStatus,
						// not ErrorString.
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLight");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & 128) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = 128;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0107");
						colecErrStsList.Add(colErr);
					}
					// From here the bits are named by ERRBITn constants, tested as 8 to 14 and
					// then 16 to 31; ERRBIT15 is left for last because it gates the detail word.
					if ((lngErrorSts & ERRBIT8) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT8;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0200");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT9) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT9;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLight");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT10) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT10;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0202");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT11) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT11;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0203");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT12) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT12;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0204");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT13) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT13;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0205");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT14) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT14;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0206");
						colecErrStsList.Add(colErr);
					}
					// ERRBIT15 is skipped in this run on purpose; it is tested after ERRBIT31
					// below.
					if ((lngErrorSts & ERRBIT16) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT16;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0300");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT17) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT17;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageSystem");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT18) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT18;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageTemperature2");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT19) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT19;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0303");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT20) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT20;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0304");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT21) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT21;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0305");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT22) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT22;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0306");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT23) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT23;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0307");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT24) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT24;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0400");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT25) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT25;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0401");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT26) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT26;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0402");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT27) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT27;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0403");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT28) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT28;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0404");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT29) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT29;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLight");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT30) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT30;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0406");
						colecErrStsList.Add(colErr);
					}
					if ((lngErrorSts & ERRBIT31) != 0)
					{
						CPJErrorStatus colErr = new CPJErrorStatus();
						colErr.ErrorStatus = ERRBIT31;
						colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLens");
						colecErrStsList.Add(colErr);
					}
					// On the laser path ERRBIT15 adds no entry of its own; it only enables
					// decoding of the detail word. If it is clear, any bits set in
					// m_lngOtherErrorSts are not reported.
					if ((lngErrorSts & ERRBIT15) != 0)
					{
						//'詳細エラー
						if ((lngOtherErrorSts & 1) != 0)
						{
							// Detail entries set ExtraErrorStatus instead of ErrorStatus, which
							// keeps the two bit spaces apart in one list: ExtraErrorStatus 1 and
							// ErrorStatus 1 name different errors.
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 1;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageInstallation");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 2) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 2;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageInterlock");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 4) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 4;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageSystem");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 8) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 8;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageSystem");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 16) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 16;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0904");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 32) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 32;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0905");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 64) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 64;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0906");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & 128) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = 128;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0907");
							colecErrStsList.Add(colErr);
						}
						// The detail word is tested in the same ascending pattern, literals for
						// the low byte, then ERRBITn constants.
						if ((lngOtherErrorSts & ERRBIT8) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT8;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1000");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT9) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT9;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1001");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT10) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT10;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1002");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT11) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT11;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1003");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT12) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT12;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1004");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT13) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT13;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1005");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT14) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT14;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1006");
							colecErrStsList.Add(colErr);
						}
						// Unlike in the main word, ERRBIT15 of the detail word is an ordinary
						// error with its own message.
						if ((lngOtherErrorSts & ERRBIT15) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT15;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1007");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT16) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT16;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1100");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT17) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT17;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1101");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT18) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT18;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1102");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT19) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT19;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1103");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT20) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT20;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1104");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT21) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT21;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1105");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT22) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT22;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1106");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT23) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT23;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1107");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT24) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT24;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1200");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT25) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT25;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1201");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT26) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT26;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1202");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT27) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT27;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1203");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT28) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT28;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1204");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT29) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT29;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1205");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT30) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT30;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1206");
							colecErrStsList.Add(colErr);
						}
						if ((lngOtherErrorSts & ERRBIT31) != 0)
						{
							CPJErrorStatus colErr = new CPJErrorStatus();
							colErr.ExtraErrorStatus = ERRBIT31;
							colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage1207");
							colecErrStsList.Add(colErr);
						}
					}
					// Early return: a laser profile's list holds only laser-table and detail
					// entries, never common-table ones.
					return colecErrStsList;
				}
			}
			//Common Error
			if ((lngErrorSts & 1) != 0)
			{
				// Common table, used when there is no profile or the profile is not laser. Only
				// the main word is read; m_lngOtherErrorSts has no effect on this path.
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 1;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageCover");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 2) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 2;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageTemperature");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 4) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 4;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0102");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 8) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 8;
				// Bits 8 and 16 both map to RemarkErrorMessageFan here, so two entries with the
				// same text but different ErrorStatus appear when both are set.
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageFan");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 16) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 16;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageFan");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 32) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 32;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessagePower");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & 64) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 64;
				// When the profile enables the second-lamp remaining time, bits 64, ERRBIT8,
				// ERRBIT19, ERRBIT20 and 128 use the Lamp1 keys. The second-lamp bits ERRBIT10 and
				// ERRBIT22 to ERRBIT25 always use Lamp2 keys, whatever the flag.
				if(blnLampRemain2Enable == true)
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp1");
				}
				else
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp");
				}
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT8) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT8;
				// Same flag choice as for bit 64: limit message in Lamp1 or plain wording.
				if (blnLampRemain2Enable == true)
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp1Limit");
				}
				else
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLampLimit");
				}
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT9) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT9;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageFormatter");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT10) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT10;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp2");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT11) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT11;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0203");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT12) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT12;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0204");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT13) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT13;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0205");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT14) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT14;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0206");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT15) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT15;
				// On this path ERRBIT15 is an ordinary error with its own message, unlike the
				// laser path where it only gates the detail word.
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0207");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT16) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT16;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0300");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT17) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT17;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageFPGA");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT18) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT18;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageTemperature");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT19) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT19;
				// Housing message follows the same Lamp1 or plain choice.
				if (blnLampRemain2Enable == true)
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp1Housing");
				}
				else
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLampHousing");
				}
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT20) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT20;
				// Lamp data message follows the same Lamp1 or plain choice.
				if (blnLampRemain2Enable == true)
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp1Data");
				}
				else
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLampData");
				}
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT21) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT21;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageMirrorCover");
				colecErrStsList.Add(colErr);
			}
			// ERRBIT22 is skipped in this run; it is tested at the very end together with bit 128.
			if ((lngErrorSts & ERRBIT23) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT23;
				// Second-lamp limit, housing and data messages have only Lamp2 keys, so they need
				// no flag check.
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp2Limit");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT24) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT24;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp2Housing");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT25) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT25;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp2Data");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT26) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT26;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageDust");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT27) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT27;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageForeignObject");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT28) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT28;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessagePomp");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT29) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT29;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageBallast");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT30) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT30;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0406");
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT31) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT31;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessage0407");
				colecErrStsList.Add(colErr);
			}
			// Bit 128 and ERRBIT22 are tested after ERRBIT31, so their entries come last, out of
			// bit order. Example: with bits 1, 128 and ERRBIT31 set the list order is 1, ERRBIT31,
			// 128.
			if ((lngErrorSts & 128) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = 128;
				// The leach message also switches between Lamp1 and plain wording by the flag.
				if (blnLampRemain2Enable == true)
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp1Leach");
				}
				else
				{
					colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLampLeach");
				}
				colecErrStsList.Add(colErr);
			}
			if ((lngErrorSts & ERRBIT22) != 0)
			{
				CPJErrorStatus colErr = new CPJErrorStatus();
				colErr.ErrorStatus = ERRBIT22;
				colErr.ErrorString = this.m_Resources.GetString("RemarkErrorMessageLamp2Leach");
				colecErrStsList.Add(colErr);
			}
			// Reaching here means the non-laser table was used; the list is empty when no tested
			// bit was set.
			return colecErrStsList;
		}

		/// <summary>
		/// エラーステータスを文字列に変換(LTシリーズ)
		/// </summary>
		/// <param name="blnNewErrorOnly">true 新規のエラーのみ / false 全てのエラー</param>
		/// <returns>エラーステータスの文字列化</returns>
		protected string LtErrSts(string strSepa, bool blnNewErrorOnly)
		{
			// Returns one string in which each set bit adds its message followed by strSepa, so
			// any non-empty result ends with a trailing separator and a zero status gives "". Only
			// m_lngErrorSts is read.
			int lngErrorSts = 0;
			string strErrorSts = null;

			lngErrorSts = this.m_lngErrorSts;

			// Same new-only masking as CommonErrSts, applied to the main word only.
			if (blnNewErrorOnly == true)
			{
				//以前のエラーは結果を出力しないためにマスクする
				lngErrorSts = (lngErrorSts & (~this.m_lngErrorStsCurrent));
			}

			//エラーステータスの文字列化
			strErrorSts = "";
			if ((lngErrorSts & 0x1) != 0)
			{
				// Plain assignment instead of appending is equivalent here only because
				// strErrorSts is still "" and this is the first test; moving another test above it
				// would drop that test's text.
				strErrorSts = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
			}
			if ((lngErrorSts & 0x2) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO02") + strSepa;
			}
			if ((lngErrorSts & 0x4) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO03") + strSepa;
			}

			// The meaning of bits 0x8 and 0x10 depends on the model type. Example: status 0x18
			// gives NO11 and NO12 for model 1, only NO11 for model 3, and NO04 and NO05 for model
			// 5.
			switch (this.m_bytModelType)
			{
				case 1:
				case 2:
				case 7:
				case 8:
					if ((lngErrorSts & 0x8) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO11") + strSepa;
					}

					if ((lngErrorSts & 0x10) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO12") + strSepa;
					}
					break;
				// For model 3, bit 0x10 is not reported at all.
				case 3:
					if ((lngErrorSts & 0x8) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO11") + strSepa;
					}
					break;

				// Any other model value, including 0, takes these keys.
				default:
					if ((lngErrorSts & 0x8) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
					}
					if ((lngErrorSts & 0x10) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO05") + strSepa;
					}
					break;
			}

			// Bits 0x20 through ERRBIT8 map to the same keys for every model type.
			if ((lngErrorSts & 0x20) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
			}
			if ((lngErrorSts & 0x40) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
			}
			if ((lngErrorSts & 0x80) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
			}
			if ((lngErrorSts & ERRBIT8) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
			}
			// Second model split: models 1, 2, 3, 7 and 8 report ERRBIT18 as NO42 and ignore
			// ERRBIT9, while all others report ERRBIT9 as NO10 and ignore ERRBIT18. Model 3 joins
			// the first group here, unlike in the switch above.
			switch (this.m_bytModelType)
			{
				case 1:
				case 2:
				case 3:
				case 7:
				case 8:
					if ((lngErrorSts & ERRBIT18) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO42") + strSepa;
					}
					break;
				default:
					if ((lngErrorSts & ERRBIT9) != 0)
					{
						strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO10") + strSepa;
					}
					break;
			}

			// Any set bit not tested above adds nothing, so the string can be "" even when the
			// status word is non-zero.
			return strErrorSts;
		}

		/// <summary>
		/// エラーステータスを文字列に変換(MTシリーズ)
		/// </summary>
		/// <param name="blnNewErrorOnly">true 新規のエラーのみ / false 全てのエラー</param>
		/// <returns>エラーステータスの文字列化</returns>
		protected string MtErrSts(string strSepa, bool blnNewErrorOnly)
		{
			// Same string format and masking as LtErrSts, but with a smaller fixed table and no
			// model-type check. Bits 0x4, 0x10 and any bit not tested here produce no text.
			int lngErrorSts = 0;
			string strErrorSts = null;

			lngErrorSts = this.m_lngErrorSts;

			if (blnNewErrorOnly == true)
			{
				//以前のエラーは結果を出力しないためにマスクする
				lngErrorSts = (lngErrorSts & (~this.m_lngErrorStsCurrent));
			}

			//エラーステータスの文字列化
			strErrorSts = "";
			if ((lngErrorSts & 0x1) != 0)
			{
				// Assignment rather than append works only because this is the first test and the
				// string is still "".
				strErrorSts = m_Resources.GetString("RES_PJERR_NO01") + strSepa;
			}
			if ((lngErrorSts & 0x2) != 0)
			{
				// Here bit 0x2 maps to NO03, the key LtErrSts uses for bit 0x4, so the same
				// message belongs to different bits in the two series.
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO03") + strSepa;
			}
			if ((lngErrorSts & 0x8) != 0)
			{
				// Bit 0x8 always maps to NO04 here, matching LtErrSts only for its default model
				// types.
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO04") + strSepa;
			}
			if ((lngErrorSts & 0x20) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO06") + strSepa;
			}
			if ((lngErrorSts & 0x40) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO07") + strSepa;
			}
			if ((lngErrorSts & 0x80) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO08") + strSepa;
			}
			if ((lngErrorSts & ERRBIT8) != 0)
			{
				strErrorSts = strErrorSts + m_Resources.GetString("RES_PJERR_NO09") + strSepa;
			}

			// Non-empty results end with strSepa, as in LtErrSts, so callers joining results must
			// allow for the trailing separator.
			return strErrorSts;
		}
		#endregion
	}
}
