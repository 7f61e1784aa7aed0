/*
 * Runs the commands handled by the projector data thread, one handler per request. Each handler
 * receives a CThreadCommandBase and casts it to its specific command type. The setters and three
 * of the getters branch on m_intOfflineMode. Offline, they work on the simulated
 * m_opOfflineProjector. Online-changing promotes the mode to online and connects, then jumps to
 * the online branch. Online runs a fixed chain of guards before touching m_Transport or an
 * underscore-prefixed helper. Outcomes are reported through f_ProcessCompleted or f_ProcessError
 * with m_DataID and the original command. When a connect, a connection check or a helper call
 * fails, the handler returns without calling either.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Text;
using PelviNex;
using System.Runtime.Remoting.Messaging;

namespace PJData
{
	/// <summary>
	/// プロジェクタデータライブラリのスレッドクラス
	/// </summary>
	public partial class CProjectorDataThread : CProjectorData , IDisposable
	{
		/// <summary>
		/// プロジェクタ名称を設定する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetProjectorNameProc( CThreadCommandBase command )
		{
			// Profiles flagged for the new name command are handed off completely. Nothing below
			// runs for them, offline saving included. Without a profile (never connected) the
			// old command is used.
			if( m_CurrentProfile != null && m_CurrentProfile.UseNewCommandProjectorName )
			{
				this.SetProjectorNameProc2( command );

				return;
			}

			// The cast throws InvalidCastException if any other command type reaches this handler,
			// so only CThreadCommandSetProjectorName may be dispatched here.
			CThreadCommandSetProjectorName lcCommand = ( CThreadCommandSetProjectorName )command;

			// Every setter in this class uses the same three OFFLINE_MODE branches. Offline
			// touches only the simulated projector, online-changing connects first, and online
			// talks to the device.
			switch( this.m_intOfflineMode )
			{

				case OFFLINE_MODE.OM_OFFLINE:
					//オフラインシートへ保存
					this.m_opOfflineProjector.m_LastProjectorName = lcCommand.ProjectorName;

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					// Max and value are both set to PROGRESS_MAX so any progress display shows the
					// offline operation as finished at once, since no transport call is made on
					// this path.
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					// Completion carries a null result. Offline, only m_LastProjectorName on the
					// offline projector changes.
					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				// The mode is set to OM_ONLINE before _ConnectProc runs. If the connect returns a
				// negative value, the method returns with the mode already online, and the next
				// command takes the online branch directly.
				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					// C# forbids implicit fall-through between cases, so an explicit goto reuses
					// the online guards and send after a successful connect.
					goto case OFFLINE_MODE.OM_ONLINE;

				// Guards run in a fixed order: a pending stop request, then the connection, then
				// profile support, then 1W standby. The first one that trips ends the command, and
				// the device is not contacted.
				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						// A user stop is reported with error code 0 and a localized message rather
						// than a device error code.
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						// A missing connection returns here without calling f_ProcessError or
						// f_ProcessCompleted from this method.
						return;
					}
					else if( this.m_CurrentProfile != null && !this.m_CurrentProfile.SetProjectorNameEnabled )
					{
						// This is reached only with a non-null profile whose
						// SetProjectorNameEnabled is false. With no profile at all, the support
						// check is skipped and the command goes to the device.
						this.f_ProcessError(
							this.m_Resources.GetString("MsgCommandNotSupport"),
							this.m_DataID,
							command,
							0);
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						// The standby refusal is built locally as BusCommandInvalid and passed
						// through f_CreateResultString. It is therefore reported with that error
						// code in the same form as a failure returned by the device.
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
                        // The name becomes bytes using the code page in m_intPJEncodingCodepage.
                        // Encoding.GetEncoding throws for a code page the runtime does not
                        // support, and GetBytes throws if ProjectorName is null.
                        byte[] ltProjectorName = System.Text.Encoding.GetEncoding(this.m_intPJEncodingCodepage).GetBytes(lcCommand.ProjectorName);
                        //プロジェクタ情報取得
                        this.m_Transport.SetProjectorName( ltProjectorName , this.m_TimeOut );

						// Success is judged only by LastError.Code after the call, and any
						// non-zero code is forwarded as the reported error code.
						if( this.m_Transport.LastError.Code != 0 )
						{
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							// Online success does not update any cached name here, unlike the
							// offline branch, which writes m_LastProjectorName.
							this.f_ProcessCompleted( null , this.m_DataID , command );
						}
					}
					break;

				// Any other mode value ends the command with neither completion nor error reported
				// from this method.
				default:
					break;
			}
		}

		/// <summary>
		/// 入力端子を切り替えする関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetInputTerminalProc( CThreadCommandBase command )
		{
			// This handler can write back into lcCommand.Signal when terminals are exchanged. If
			// the send then fails, the command object keeps the substituted Computer1 value.
			CThreadCommandSetInputTerminal lcCommand = ( CThreadCommandSetInputTerminal )command;
			int intInputSignal;
			int intSlotIndex;

			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					intInputSignal = lcCommand.Signal;
					//オフラインシートへ保存
					this.m_opOfflineProjector.m_LastInputSignal = intInputSignal;
					// Signals map to a source and a slot in groups of five. Signal 7 gives slot
					// index (7-1)%5 = 1, source (7-1-1)/5+1 = 2 and slot 2. Signal 5 gives index
					// 4, source 1 and slot 5. The C# remainder keeps the sign, so signal 0 gives
					// index -1, source 1 and slot 0.
					intSlotIndex = ( intInputSignal - 1 ) % 5;
					this.m_opOfflineProjector.m_LastInputSource = ( ( intInputSignal - intSlotIndex - 1 ) / 5 )
						+ 1;
					this.m_opOfflineProjector.m_LastInputSlot = intSlotIndex + 1;

					//最後に設定した入力信号
					this.m_LastInputTerminal = lcCommand.Signal;

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					// After a successful connect, the online branch below applies its profile
					// checks and terminal exchange to this same command.
					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if( this.m_CurrentProfile != null )
					{
						// The profile checks sit in their own block here because they can return
						// early and can also rewrite the signal. For that reason the standby check
						// below is a separate if rather than part of an else-if chain.
						if( !m_CurrentProfile.SetInputTerminalEnabled )
						{
							this.f_ProcessError(
								this.m_Resources.GetString("MsgCommandNotSupport"),
								this.m_DataID,
								command,
								0);
							return;
						}
						// When f_NeedExchangeComponentTerminal is true, a ComponentOrYPbPr request
						// is sent to the device as Computer1. The swap is undone after success so
						// that the cached state records the terminal that was requested.
						if (this.f_NeedExchangeComponentTerminal() && lcCommand.Signal == PJData.InputTerminal.ComponentOrYPbPr)
						{
							lcCommand.Signal = PJData.InputTerminal.Computer1;
						}
					}

					// Profile support is checked before standby, so an unsupported request is
					// reported as not supported even while the projector is in 1W standby.
					if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						//プロジェクタ情報取得
						this.m_Transport.SetInputTerminal( lcCommand.Signal , this.m_TimeOut );

						// Success starts from LastError.Code == 0. It can then be widened by
						// f_IsIgnoredInputTerminalError, which receives the signal as sent, that
						// is, after any substitution.
						bool blnSucceeded = (this.m_Transport.LastError.Code == 0);
						// The models that refuse an input they have with error -111 count it as
						// success, by the same rule as the scheduled path. Any other error still
						// goes to f_ProcessError.
						if (!blnSucceeded && this.f_IsIgnoredInputTerminalError(lcCommand.Signal))
						{
							//該当機種ではこのエラーを正常終了として扱う
							blnSucceeded = true;
						}

						if (!blnSucceeded)
						{
							//NG
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							// This reverses the earlier substitution, so lcCommand.Signal and
							// m_LastInputSignal hold ComponentOrYPbPr rather than the Computer1
							// value that was sent.
							if (this.f_NeedExchangeComponentTerminal() && lcCommand.Signal == PJData.InputTerminal.Computer1)
							{
								lcCommand.Signal = PJData.InputTerminal.ComponentOrYPbPr;
							}
							intInputSignal = lcCommand.Signal;
							//OK
							this.m_LastInputSignal = intInputSignal;
							// This uses the same five-per-source split as the offline branch. For
							// example, signal 12 gives index (11)%5 = 1, source (12-1-1)/5+1 = 3
							// and slot 2.
							intSlotIndex = (intInputSignal - 1) % 5;
							this.m_LastInputSource = ((intInputSignal - intSlotIndex - 1) / 5) + 1;
							this.m_LastInputSlot = intSlotIndex + 1;
							// 正常終了時処理関数コール
							this.f_ProcessCompleted(null, this.m_DataID, command);
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 投射映像の消去/復活処理を行う関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetPictureMuteProc( CThreadCommandBase command )
		{
			CThreadCommandSetPictureMute lcCommand = ( CThreadCommandSetPictureMute )command;

			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					//オフラインシートへ保存
					this.m_opOfflineProjector.m_LastPictureMuteState = lcCommand.State;

					//最後に設定した投影消去
					this.m_LastPictureMuteState = lcCommand.State;

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						// A negative connect result leaves the mode at OM_ONLINE and sends nothing
						// to the device.
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if ( this.m_CurrentProfile != null &&
						(( !this.m_CurrentProfile.SetPicMuteOnEnabled  && lcCommand.State == 1 ) ||
						 ( !this.m_CurrentProfile.SetPicMuteOffEnabled && lcCommand.State != 1 ))) 
					{
						// State 1 is checked against the On flag, and every other value, not only
						// 0, against the Off flag. The raw State is still sent unchanged. A null
						// profile skips this check.
						this.f_ProcessError(
							this.m_Resources.GetString("MsgCommandNotSupport"),
							this.m_DataID,
							command,
							0);
					}

					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						// Standby is checked only after the support flags, matching the other
						// setters.
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						//プロジェクタ情報取得
						this.m_Transport.SetPictureMute( lcCommand.State , this.m_TimeOut );

						// The cached mute state is written only in the success branch, so a failed
						// send leaves the previous value in m_LastPictureMuteState.
						if( this.m_Transport.LastError.Code != 0 )
						{
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							//最後に設定した投影消去
							this.m_LastPictureMuteState = lcCommand.State;

							this.f_ProcessCompleted( null , this.m_DataID , command );
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 音声消去/復活処理を行う関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetSoundMuteProc( CThreadCommandBase command )
		{
			CThreadCommandSetSoundMute lcCommand = ( CThreadCommandSetSoundMute )command;
			
			switch( this.m_intOfflineMode )
			{
				// This follows the same layout as picture mute, but uses the sound flags and
				// m_LastSoundMuteState. Offline, both the offline sheet and the cached state are
				// updated.
				case OFFLINE_MODE.OM_OFFLINE:
					//オフラインシートへ保存
					this.m_opOfflineProjector.m_LastSoundMuteState = lcCommand.State;

					//最後に設定した音声消去
					this.m_LastSoundMuteState = lcCommand.State;

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if ( this.m_CurrentProfile != null && 
						(( !this.m_CurrentProfile.SetSndMuteOnEnabled  && lcCommand.State == 1 ) ||
						 ( !this.m_CurrentProfile.SetSndMuteOffEnabled && lcCommand.State != 1 )))
					{
						// The command is rejected when the profile lacks the On flag for State 1,
						// or the Off flag for any other State. A null profile lets the command
						// through to the device.
						this.f_ProcessError(
							this.m_Resources.GetString("MsgCommandNotSupport"),
							this.m_DataID,
							command,
							0);
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						//プロジェクタ情報取得
						this.m_Transport.SetSoundMute( lcCommand.State , this.m_TimeOut );

						// m_LastSoundMuteState changes only when LastError.Code is zero after
						// SetSoundMute.
						if( this.m_Transport.LastError.Code != 0 )
						{
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							//最後に設定した音声消去
							this.m_LastSoundMuteState = lcCommand.State;

							this.f_ProcessCompleted( null , this.m_DataID , command );
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// OSD表示/非表示処理を行う関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetOSDMuteProc( CThreadCommandBase command )
		{
			CThreadCommandSetOSDMute lcCommand = ( CThreadCommandSetOSDMute )command;
			
			switch( this.m_intOfflineMode )
			{
				// Offline keeps the offline sheet and m_LastOSDMuteState in step without
				// contacting a device.
				case OFFLINE_MODE.OM_OFFLINE:
					//オフラインシートへ保存
					this.m_opOfflineProjector.m_LastOSDMuteState = lcCommand.State;

					//最後に設定したOSD消去
					this.m_LastOSDMuteState = lcCommand.State;

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if ( this.m_CurrentProfile != null && 
						(( !this.m_CurrentProfile.SetOsdMuteOnEnabled  && lcCommand.State == 1) ||
						 ( !this.m_CurrentProfile.SetOsdMuteOffEnabled && lcCommand.State != 1)))
					{
						// As with the other mute commands, State 1 is checked against the On flag
						// and any other value against the Off flag.
						this.f_ProcessError(
							this.m_Resources.GetString("MsgCommandNotSupport"),
							this.m_DataID,
							command,
							0);
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						//プロジェクタ情報取得
						this.m_Transport.SetOSDMute( lcCommand.State , this.m_TimeOut );

						// m_LastOSDMuteState is updated only after a zero LastError code.
						if( this.m_Transport.LastError.Code != 0 )
						{
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							//最後に設定したOSD消去
							this.m_LastOSDMuteState = lcCommand.State;

							this.f_ProcessCompleted( null , this.m_DataID , command );
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// ゲイン値を設定する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetGainProc( CThreadCommandBase command )
		{
			// The cast is done separately in each branch. In the online branch it happens after
			// the stop and connection checks, so a wrong command type is only detected once those
			// checks pass.
			CThreadCommandSetGain lcCommand = null;
			
			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					// Offline storage of the gain is delegated entirely to f_OfflineSetGain.
					lcCommand = ( CThreadCommandSetGain )command;

					//オフラインシートへ保存
					this.f_OfflineSetGain( lcCommand );

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
						// Here early returns replace the else-if chain used by the other setters,
						// because the support check below needs its own switch on GainID.
						return;
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}

					lcCommand = ( CThreadCommandSetGain )command;

					// 回路保護ゲインの場合の処理追加
					if( m_CurrentProfile != null )
					{
						// Picture gains (bright, contrast, color, hue, sharp) are gated by
						// SetGainPictureEnabled, and volume by SetGainVolumeEnabled. Any other
						// GainID passes without a profile check, and a null profile skips the
						// whole switch.
						switch( lcCommand.GainID )
						{
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT:
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST:
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLOR:
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_HUE:
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_SHARP:
								if ( !this.m_CurrentProfile.SetGainPictureEnabled )
								{
									this.f_ProcessError(
										this.m_Resources.GetString("MsgCommandNotSupport"),
										this.m_DataID,
										command,
										0);
									return;
								}
								break;
							case CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME:
								if ( !this.m_CurrentProfile.SetGainVolumeEnabled )
								{
									this.f_ProcessError(
										this.m_Resources.GetString("MsgCommandNotSupport"),
										this.m_DataID,
										command,
										0);
									return;
								}
								break;
						}
					}

					// Standby is checked only after the gain support switch, so an unsupported
					// gain is reported as not supported first.
					if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						//プロジェクタ情報取得
						//片記載だったゲインコマンドの指定
						this.m_Transport.SetGain(
							(int)lcCommand.GainID , lcCommand.SubNumber,
							(int)lcCommand.Mode , lcCommand.Value,
							m_TimeOut
							);

						// GainID and Mode are sent as ints alongside SubNumber and Value. Only
						// LastError.Code is consulted afterwards.
						if( this.m_Transport.LastError.Code != 0 )
						{
							this.f_ProcessError(
								this.f_CreateResultString(command, this.m_Transport.LastError),
								this.m_DataID,
								command,
								null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
						}
						else
						{
							this.f_ProcessCompleted( null , this.m_DataID , command );
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// プロジェクタ情報を取得する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetStatusProc( CThreadCommandBase command )
		{
			// For this getter, the offline branch still calls the info helper, so offline requests
			// go through the same read routine.
			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					// The helper's return value is ignored offline, and completion is always
					// reported.
					this._ProjectorInfoReqProc( true , command );

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					// Once connected, the online branch repeats the stop, connection and standby
					// guards before requesting the info.
					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else if( this._ProjectorInfoReqProc( true , command ) >= 0 )
					{
						//Progress Barのままだったのを CProjectorDataのVersion へ合わせる
						this.f_ProcessCompleted( null , this.m_DataID , command );
					}
					// A negative result from _ProjectorInfoReqProc ends the command without
					// completion from this method.
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// プロジェクタ名称を取得する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetProjectorNameProc( CThreadCommandBase command )
		{
			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					// Offline always uses the legacy _GetProjectorNameProc, whatever the profile's
					// UseNewCommandProjectorName flag says, and ignores its result.
					this._GetProjectorNameProc( true , command );

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else
					{
						// Online, _GetProjectorNameProc2 is used when the profile asks for the new
						// name command, and the legacy helper otherwise. A negative result from
						// either one returns before completion.
						if( this.m_CurrentProfile != null && this.m_CurrentProfile.UseNewCommandProjectorName )
						{
							if( this._GetProjectorNameProc2( true , command ) < 0 )
							{
								return;
							}
						}
						else if( this._GetProjectorNameProc( true , command ) < 0 )
						{
							return;
						}

						//Progress Barのままだったのを CProjectorDataのVersion へ合わせる
						this.f_ProcessCompleted( null , this.m_DataID , command );
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 走行状態を取得する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetRunningStatusProc( CThreadCommandBase command )
		{
			switch( this.m_intOfflineMode )
			{
				case OFFLINE_MODE.OM_OFFLINE:
					// Offline, both requests run and their results are ignored before completion
					// is reported.
					this._ProjectorInfoReqProc( true , command );
					this._GetRunningSenceProc( true , command );

					//プログレスバー処理
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;

					this.f_ProcessCompleted( null , this.m_DataID , command );
					break;

				case OFFLINE_MODE.OM_ONLINE_CHANGING:
					//ONLINEへ移行中
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

					//プロジェクタ情報取得
					if( this._ConnectProc( true , command ) < 0 )
					{
						return;
					}

					goto case OFFLINE_MODE.OM_ONLINE;

				case OFFLINE_MODE.OM_ONLINE:
					//オンライン処理
					// 中止要求が来ているかどうか
					if( this.CheckStop( true ) )
					{
						this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
					}
					else if( !this.f_IsConnectionExist( true , command ) )
					{
						return;
					}
					else if( this.m_blnIsIn1WStandby )
					{
						// 1W待機時はコマンド実行不可
						PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
						this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
					}
					else if( this._ProjectorInfoReqProc( true , command ) >= 0 && this._GetRunningSenceProc( true , command ) >= 0 )
					{
						//Progress Barのままだったのを CProjectorDataのVersion へ合わせる
						this.f_ProcessCompleted( null , this.m_DataID , command );
					}
					// Because && short-circuits, _GetRunningSenceProc runs only after
					// _ProjectorInfoReqProc succeeds. Completion needs both results to be
					// non-negative, and any failure ends the command silently here.
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// 明るさ取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetBrightnessProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// Unlike the setters, this getter has no OFFLINE_MODE switch and never calls
			// _ConnectProc. It relies only on f_IsConnectionExist to gate the read, in every mode.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetBrightnessProc( true , command ) >= 0 )
			{
				// Completion carries a null result, so the value that was read is not passed
				// through this call.
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// コントラスト取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetContrastProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// This uses the same guard order as GetBrightnessProc. A negative _GetContrastProc
			// result ends the command with no completion from here.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetContrastProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// カラー取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetColorProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// Stop, connection and standby are checked in that order before _GetColorProc runs.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetColorProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// 色合い取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetHueProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// A negative return from _GetHueProc leaves the command without completion from this
			// method.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetHueProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// シャープ取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetSharpProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// There is no offline branch, so sharpness is read only through a live connection.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetSharpProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// 音量取得処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetVolumeProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// The volume read is skipped during 1W standby and reported as BusCommandInvalid
			// instead.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetVolumeProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// プロジェクタ使用時間情報を取得する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetProjectorHourMeterProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) ) 
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// Hour-meter data is requested only when no stop is pending, a connection exists and
			// the projector is not in 1W standby.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetProjectorHourMeterProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// プロジェクタの入力端子情報を取得する関数
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetSourceInformation2Proc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) ) 
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// This follows the same guard chain, then delegates to _GetSourceInformation2Proc, and
			// completes only on a non-negative result.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( _GetSourceInformation2Proc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// エラーステータスを取得する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetErrorStatusProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) )
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// The error status is read only outside 1W standby. In standby, the locally built
			// BusCommandInvalid error is reported instead.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetErrorStatusProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// ランプモードを取得する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetLampModeProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) ) 
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// A negative result from _GetLampModeProc ends the command without completion being
			// reported here.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetLampModeProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// レンズカバー状態を取得する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetLensCoverStateProc( CThreadCommandBase command )
		{
			// 中止要求が来ているかどうか
			if( this.CheckStop( true ) ) 
			{
				this.f_ProcessError( this.m_Resources.GetString( "MsgUserStoppedMessage" ) , this.m_DataID , command , 0 );
				return;
			}
			else if( !this.f_IsConnectionExist( true , command ) )
			{
				return;
			}

			// This follows the same guard order as the other getters, then _GetLensCoverStateProc
			// decides whether completion is reported.
			if( this.m_blnIsIn1WStandby )
			{
				// 1W待機時はコマンド実行不可
				PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
				this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
			}
			else if( this._GetLensCoverStateProc( true , command ) >= 0 )
			{
				this.f_ProcessCompleted( null , this.m_DataID , command );
			}
		}

		/// <summary>
		/// MACアドレスを取得する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void GetMacAddressProc( CThreadCommandBase command )
		{
			// UI上中止ボタン削除したが、MACアドレスの場合下記判定があったので復活させた
			if (this.CheckStop(true))
			{
				// A stop request ends the command before the cast, so the command type is checked
				// only when no stop is pending.
				this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, 0);
			}
			else
			{
				CThreadCommandGetMacAddress loCommand = (CThreadCommandGetMacAddress)command;

				// loCommand.Network is passed to _GetMacAddressProc below. The cast above throws
				// if a different command type arrives.
				if( !this.f_IsConnectionExist( true , command ) )
				{
					return;
				}

				if( this.m_blnIsIn1WStandby )
				{
					// 1W待機時はコマンド実行不可
					PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
					this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
				}
				else if( this._GetMacAddressProc( true , command , loCommand.Network ) >= 0 )
				{
					this.f_ProcessCompleted( null , this.m_DataID , command );
				}
			}
		}

		/// <summary>
		/// プロジェクタの電源をON/OFF切替する処理
		/// </summary>
		/// <param name="command">スレッドコマンドクラス</param>
		protected void SetPowerToggleProc( CThreadCommandBase command )
		{
			// Offline, the simulated projector is switched by the same rule as below: a powered
			// state goes to standby, anything else to power on.
			if( this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE )
			{
				this.m_opOfflineProjector.CommandSetPower( ( this.m_opOfflineProjector.PowerState == 1 ) ? 0 : 1 );
				// After switching, m_LastRunningState is copied from the offline projector so the
				// cached running state matches the simulated result.
				this.m_LastRunningState = this.m_opOfflineProjector.m_LastRunningState;
				this.m_intMaxProgress = PjControl.PROGRESS_MAX;
				this.m_intValueProgress = PjControl.PROGRESS_MAX;
				this.f_ProcessCompleted( null , this.m_DataID , command );
				// Returning here keeps offline mode away from the checks below. Every other mode,
				// OM_ONLINE_CHANGING included, goes through them without _ConnectProc and without
				// a mode change.
				return;
			}

			// 中止要求が来ているかどうか
			if (this.CheckStop(true)) 
			{
				this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, 0);
			}
			else if (this.f_IsConnectionExist(true, command))
			{
				// If f_IsConnectionExist is false, nothing below runs and no outcome is reported
				// from this method.
				if( this.m_blnIsIn1WStandby )
				{
					// 1W待機時はコマンド実行不可
					PelviNex.PjException loError = new PelviNex.PjException(PelviNex.PjException.ErrorCode.BusCommandInvalid);
					this.f_ProcessError(this.f_CreateResultString(command, loError), this.m_DataID, command, null != loError ? (int)loError.Code : 0);
				}
				else if( this._ProjectorInfoReqProc( true , command ) >= 0 )
				{
					// The direction is read from m_LastRunningState only after
					// _ProjectorInfoReqProc succeeds. If that request fails, no power command is
					// sent and nothing is reported from here.
					switch( this.m_LastRunningState )
					{
						case RUNNING_STATE.CoolingTimeM1:
						case RUNNING_STATE.CoolingTime0:
						case RUNNING_STATE.CoolingTime1:
						case RUNNING_STATE.CoolingTime2:
						case RUNNING_STATE.WarningTime:
							// The five listed states send SetPower(0). Every other state value,
							// including ones not listed, sends SetPower(1).
							this.m_Transport.SetPower( 0 , m_TimeOut );
							break;
						default:
							this.m_Transport.SetPower( 1 , m_TimeOut );
							break;
					}

					// One LastError check covers whichever SetPower call ran. A non-zero code is
					// forwarded as the reported error code.
					if( this.m_Transport.LastError.Code != 0 )
					{
						this.f_ProcessError(
							this.f_CreateResultString(command, this.m_Transport.LastError),
							this.m_DataID,
							command,
							null != this.m_Transport.LastError ? (int)m_Transport.LastError.Code : 0);
					}
					else
					{
						this.f_ProcessCompleted( null , this.m_DataID , command );
					}
				}
			}
		}
	}
}
