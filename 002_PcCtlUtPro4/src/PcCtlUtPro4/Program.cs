using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using StartServices;

namespace PcCtlUtPro4
{
	static class Program
	{
		/// <summary>The IPC port and object through which a second start reaches the first.</summary>
		private const string IPC_PORT_NAME = "PcCtlUtPro4";
		private const string IPC_OBJECT_URI = "StartService";

		/// <summary>
		/// A second start hands its arguments to the running one and ends; the first creates the
		/// program's data, runs the main window and disposes the data.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (f_HandOverToRunningInstance(args))
			{
				return;
			}
			Hashtable properties = new Hashtable();
			properties["name"] = "ipc server";
			properties["portName"] = IPC_PORT_NAME + Environment.UserName;
			ChannelServices.RegisterChannel(new IpcServerChannel(properties, null), false);
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(CStartService), IPC_OBJECT_URI, WellKnownObjectMode.Singleton);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(args))
			{
				Application.Run(new FormMain(data));
			}
		}

		/// <summary>True when a running instance took the arguments.</summary>
		private static bool f_HandOverToRunningInstance(string[] args)
		{
			try
			{
				Hashtable properties = new Hashtable();
				properties["name"] = "ipc client";
				ChannelServices.RegisterChannel(new IpcClientChannel(properties, null), false);
				IStartService service = (IStartService)Activator.GetObject(typeof(IStartService),
					"ipc://" + IPC_PORT_NAME + Environment.UserName + "/" + IPC_OBJECT_URI);
				service.Start(args);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
