using System;
using System.Collections.Generic;
using System.IO;
using ElectreTerraSequencer.Services.Enums.ComSyscalPro;

namespace ElectreTerraSequencer.Services.Enums.ComSyscalPro
{
	public enum Error
	{
		None = 0,
		PortNotFound = 1,
		NoSqzComputed = 2,
		DeviceNotOk = 3,
		UploadFailed = 4,
		MemoryFull = 5,
		Cancel = 6,
	}

	public enum Alert
	{
		None = 0,
		DeviceVersionTooOld = 1,
	}
}

namespace CLI
{
	/// <summary>
	/// Uploads .sqz files to a Syscal Pro through a port; each file stored is reported with its
	/// memory slot.
	/// </summary>
	public class ComSyscalProCli : ManagedFunction
	{
		/// <summary>
		/// When no instrument answers, askConnect asks for one to be plugged in: false cancels,
		/// true looks once more, and a second miss ends in PortNotFound.
		/// </summary>
		public unsafe bool UploadSqz(SortedSet<string> filenames, Func<bool> askConnect, TPortVirtCli port, ref Error error, Dictionary<string, Alert> alerts, Dictionary<string, int> memoryStored, CancelProgressCallbackCli progress, CancelProgressCallbackCli progressSequence)
		{
			error = Error.None;
			if (filenames.Count == 0 || !System.Linq.Enumerable.All(filenames, File.Exists))
			{
				error = Error.NoSqzComputed;
				return false;
			}
			if (!vc_TPortVirt_Open(port.GetInstance()))
			{
				if (askConnect != null && !askConnect())
				{
					error = Error.Cancel;
					return false;
				}
				if (!vc_TPortVirt_Open(port.GetInstance()))
				{
					error = Error.PortNotFound;
					return false;
				}
			}
			int done = 0;
			foreach (string filename in filenames)
			{
				if (Progress(progress?.GetInstance(), done++, filenames.Count))
				{
					error = Error.Cancel;
					return false;
				}
				int slot = vc_TPortVirt_Upload(port.GetInstance(), File.ReadAllBytes(filename));
				alerts[filename] = Alert.None;
				if (slot < 0)
				{
					error = Error.UploadFailed;
					return false;
				}
				memoryStored[filename] = slot;
				Progress(progressSequence?.GetInstance(), 1, 1);
			}
			Progress(progress?.GetInstance(), 1, 1);
			GC.KeepAlive(this);
			return true;
		}
	}
}
