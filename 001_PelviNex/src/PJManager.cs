/*
 * Hands out slots 0-2047 for PjControl connections. Connect creates a control, reserves the lowest
 * free slot for it and then connects it; on any failure it disposes the control, sets control to
 * null and returns the error code. The control's ExternalFinalizer event calls DeletePort, so
 * disposing or finalizing a control frees its slot and lowers Count.
 */
namespace PelviNex
{
	using System.Runtime.InteropServices;
	using System.IO.Ports;

	public class PjManager
	{
		public enum ERROR_CODE
		{
			EC_NONE = 0,
			EC_CREATEDEVICE,
			EC_DEVICECOUNT,
			EC_CONNECTERROR,
			OK = EC_NONE
		}

		private const int MAX_DEVICE_COUNT = 2048;

		private bool[] blDevIdUsed;
		private object[] ports;
		private int count;

		public PjManager()
		{
			count = 0;
			if (ports == null)
			{
				ports = new object[MAX_DEVICE_COUNT];
				ports.Initialize();

				blDevIdUsed = new bool[MAX_DEVICE_COUNT];
			}
			for (int i = 0; i < MAX_DEVICE_COUNT; i++)
			{
				blDevIdUsed[i] = false;
			}
		}

		public ERROR_CODE Connect(DeviceType type, string name, string number, [MarshalAs(UnmanagedType.U1)] bool blocking, ref PjControl control, [MarshalAs(UnmanagedType.U1)] bool noBaudCheck)
		{
			PjControl projector = null;

			lock (this)
			{
				ERROR_CODE ret = ERROR_CODE.EC_NONE;
				try
				{
					projector = new PjControl();
				}
				catch
				{
					projector = null;
					ret = ERROR_CODE.EC_CREATEDEVICE;
					return ERROR_CODE.EC_CREATEDEVICE;
				}

				// AddDevice returns -1 when all 2048 slots are taken. The slot is reserved before
				// connecting, so a failed connect has a slot to release.
				int devid = AddDevice(projector);

				if (devid < 0)
				{
					ret = ERROR_CODE.EC_DEVICECOUNT;
					if (projector != null)
					{
						projector.Dispose();
					}
					projector = null;
				}
				else if (projector.Connect(type, name, number, blocking, noBaudCheck) != 0)
				{
					DeletePort(devid);
					ret = ERROR_CODE.EC_CONNECTERROR;
					if (projector != null)
					{
						projector.Dispose();
					}
					projector = null;
				}

				control = projector;

				return ret;
			}
		}

		public ERROR_CODE Connect(DeviceType type, string name, string number, [MarshalAs(UnmanagedType.U1)] bool blocking, ref PjControl control)
		{
			return Connect(type, name, number, blocking, ref control, false);
		}

		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Takes the lowest free slot: with slots 0, 1 and 3 in use, the next control gets 2.
		/// </summary>
		private int AddDevice(PjControl projector)
		{
			int devid = 0;

			for (; devid < MAX_DEVICE_COUNT; devid++)
			{
				if (!blDevIdUsed[devid]) break;
			}
			if (devid == MAX_DEVICE_COUNT || devid == -1) return -1;

			projector.DeviceID = devid;
			// A WeakReference leaves the control collectable, so its finalizer can still raise
			// ExternalFinalizer and free the slot.
			ports.SetValue(new System.WeakReference(projector), devid);
			projector.ExternalFinalizer += new PjControl.ExternalFinalizerDelegate(DeletePort);
			blDevIdUsed[devid] = true;
			count++;

			return devid;
		}

		private int GetUnusedDevId()
		{
			int i = 0;
			while (i < MAX_DEVICE_COUNT)
			{
				if (!blDevIdUsed[i]) return i;
				i++;
			}
			return -1;
		}

		private void DeletePort(int devid)
		{
			if ((devid >= 0) && (devid < MAX_DEVICE_COUNT))
			{
				// A slot already freed is left alone. DeletePort runs from Connect's failure path
				// and again from Dispose's ExternalFinalizer, but Count drops only once.
				if (blDevIdUsed[devid])
				{
					blDevIdUsed[devid] = false;
					ports[devid] = null;
					count--;
				}
			}
		}
	}

	internal class PjCtlPort
	{
		private PjManager manager;

		public PjCtlPort()
		{
			manager = new PjManager();
		}
	}
}
