/*
 * Exposes the service's remote operations as one class: discovery, discovery settings, printer and
 * user groups, report templates, reports and schedules, usage data, costs, UI layouts, import,
 * backup and restore, currency, printing and version. Most methods create a new worker object for
 * the call, forward their arguments to it unchanged and hand its int result straight back. The
 * only state kept between calls is the event-log source name, which the constructor reads from
 * embedded resources. Most methods turn failures into return codes: a UATException is logged and
 * its own error code is returned, and any other exception is logged and becomes
 * CUATErrorCode.UAT_E_UNKNOWN. Out parameters get defaults first, so they are assigned on every
 * path, catch paths included.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Reflection;
using System.Diagnostics;

using Obrefen.UAT.BusinessObjects;
using System.Collections;
using Obrefen.UAT.RemotingServer;
using Obrefen.UAT.Reports;
using Obrefen.UAT.ServerCore;
using Obrefen.UAT.UATDataManager;
namespace Obrefen.UAT.RemotingService
{
	/// <summary>
	/// implements IUATRemotingServer
	/// UATRemotingClient uses this interface to communicate with RemotingServer
	/// </summary>
	public class UATRemotingServer : IUATRemotingServer
	{
		/// <summary>
		/// Event-log source used by every WriteEntry call in this class. The constructor sets it
		/// once and nothing else writes it, so all error entries from every remote method appear
		/// under this one source.
		/// </summary>
		private string ServiceName;

		/// <summary>
		/// Reads the service name once, so that each remote method can log without touching
		/// resources again. Because this runs when the object is constructed, a failure to read the
		/// resource stops construction rather than showing up later as a logging error.
		/// </summary>
		public UATRemotingServer()
		{
			// The base name has to match the full name of the embedded resource, namespace
			// included. GetExecutingAssembly resolves to the assembly that holds this class.
			// ResourceManager throws MissingManifestResourceException at lookup time when no
			// resource set of that name exists.
			System.Resources.ResourceManager resourceManager=new System.Resources.ResourceManager("Obrefen.UAT.RemotingService.CUATRemotingService",Assembly.GetExecutingAssembly());
			// GetString returns null when the SERVICE_NAME key is absent, and that null becomes
			// the source passed to every later WriteEntry call.
			ServiceName = resourceManager.GetString("SERVICE_NAME");
		}

		/// <summary>
		/// Starts discovery through a CUATDiscovery made for this call, and returns its result
		/// unchanged. GetDiscoveryStatus builds its own separate instance. So for it to report on a
		/// run started here, the discovery state must live outside any one instance, in statics or
		/// storage owned by that type.
		/// </summary>
		public override int StartDiscovery()
		{
			IUATDiscovery uatDiscovery;
			try
			{
				// The worker is created inside the try so that an exception from its constructor
				// is also caught and turned into an error code, just like a failure in the call
				// itself.
				uatDiscovery = new CUATDiscovery();
				
				// Whatever int the worker returns reaches the remote caller unchanged. This layer
				// does not translate or check success codes.
				return uatDiscovery.StartDiscovery();
				
			}
			catch(UATException UATExp)
			{
				// A StackFrame made with no arguments describes the method that creates it, so
				// GetMethod().Name gives "StartDiscovery" and the entry reads "StartDiscovery: "
				// followed by SystemMessage. WriteEntry accepts event IDs only from 0 to 65535, so
				// error codes carried by a UATException must stay in that range for this logging
				// call to succeed.
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				// The value returned is the same number just written as the event ID, so a
				// caller's code can be matched directly to its log entry.
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				// Exceptions other than UATException are logged with their Message and no event
				// ID. The caller gets only the generic UAT_E_UNKNOWN, so the exception type and
				// text exist only in the event log.
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reports discovery progress through the out parameter and the outcome through the return
		/// value. A caller has to read both, because a failure still leaves a status value in
		/// place.
		/// </summary>
		public override int GetDiscoveryStatus( out int discoveryStatus)
		{
			// -1 is the status the caller sees when the worker is never reached or throws before
			// writing. Out arguments are passed by reference, so any value the worker stores
			// before throwing replaces this default.
			discoveryStatus=-1;
			IUATDiscovery uatDiscovery;
			try
			{
				uatDiscovery = new CUATDiscovery();
				
				// The out argument goes on as out, so CUATDiscovery writes straight into the
				// caller's variable and no copy is made here.
				return uatDiscovery.GetDiscoveryStatus(out discoveryStatus);
				
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Returns the newly found model names as an array plus a separate count. On a caught
		/// failure the caller gets a null array and a size of 0, so the return code must be checked
		/// before the array is indexed.
		/// </summary>
		public override int GetDiscoveredNewPrinterModels( out string[] printerModelNames,out int size)
		{
			printerModelNames=null;
			size=0;
			IUATDiscovery uatDiscovery;
			try
			{
				uatDiscovery = new CUATDiscovery();
				
				// The size comes from the worker as it stands. Nothing here checks that it equals
				// printerModelNames.Length.
				return uatDiscovery.GetDiscoveredNewPrinterModels(out printerModelNames, out size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Passes the array and its count through untouched. A null array, or a size that disagrees
		/// with the array length, is left for CUATDiscovery to reject. Anything it throws other
		/// than a UATException comes back as UAT_E_UNKNOWN.
		/// </summary>
		public override int UpdateNewPrinterModels( string[] printerModelNames,int size)
		{
			IUATDiscovery uatDiscovery;
			try
			{
				uatDiscovery = new CUATDiscovery();
				
				return uatDiscovery.UpdateNewPrinterModels(printerModelNames, size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Hands a list of IP address strings and a target group name to discovery. No address
		/// format is checked here. The local starts as null, unlike its siblings, but it is
		/// assigned before any use, so behaviour is the same.
		/// </summary>
		public override int AddPrinterByIP( string[] printerIPs ,string groupName)
		{
			IUATDiscovery uatDiscovery=null;
			try
			{
				uatDiscovery = new CUATDiscovery();
				
				// The group name is forwarded as given, so whether an unknown group is created or
				// rejected is decided inside CUATDiscovery.
				return uatDiscovery.AddPrinterByIP(printerIPs, groupName);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads the configured discovery scope: subnet addresses, their count and a flag. From
		/// here on the discovery methods go through CUATDiscoverySettings rather than
		/// CUATDiscovery, which splits stored settings from the running discovery.
		/// </summary>
		public override int GetDiscoveryScope( out string[] subNetAddresses,out int size,out bool dType)
		{
			subNetAddresses=null;
			size=0;
			// dType defaults to true, not false. On a failed call the caller therefore sees true
			// next to an error code, and should not act on the flag without first checking the
			// return value.
			dType=true;
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.GetDiscoveryScope(out subNetAddresses, out size, out dType);
				
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Write counterpart of GetDiscoveryScope, taking the same three values in the same order.
		/// Each call uses a fresh CUATDiscoverySettings, so any persistence of the scope is the
		/// worker's job, not this object's.
		/// </summary>
		public override int SetDiscoveryScope( string[] subNetAddresses, int size, bool dType)
		{
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.SetDiscoveryScope(subNetAddresses, size, dType);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads the list of models that discovery is limited to. It follows the array-plus-count
		/// pattern: null and 0 on a caught failure.
		/// </summary>
		public override int GetPrinterModelsToDiscover( out string[] printerModelNames, out int size)
		{
			printerModelNames=null;
			size=0;
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.GetPrinterModelsToDiscover(out printerModelNames, out size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Stores the list of models to discover. The array and count are forwarded without any
		/// check that they agree.
		/// </summary>
		public override int SetPrinterModelsToDiscover( string[] printerModelNames, int size)
		{
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.SetPrinterModelsToDiscover(printerModelNames, size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// remote method to get supported printer models
		/// </summary>
		/// <param name="printerModelNames"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public override int GetSupportedPrinterModels( out string[] printerModelNames, out int size)
		{
			printerModelNames=null;
			size=0;
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings ();

				return uatDiscoverySettings.GetSupportedPrinterModels(out printerModelNames, out size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}
	
		/// <summary>
		/// Returns the discovery schedule as one opaque string whose format is defined by
		/// CUATDiscoverySettings.
		/// </summary>
		public override int GetDiscoverySchedule(out string discoverySchedule)
		{			
			// Defaults to null, unlike many string outputs in this class that default to "".
			// Callers of this method must allow for null when an error code comes back.
			discoverySchedule = null;
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.GetDiscoverySchedule(out discoverySchedule);
				
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Stores a schedule string exactly as received. Validation of its format, if any, happens
		/// in the settings worker.
		/// </summary>
		public override int SetDiscoverySchedule(string discoverySchedule)
		{
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.SetDiscoverySchedule(discoverySchedule);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}			
		}

		/// <summary>
		/// Adds models to the supported list through the settings worker. Whether duplicates are
		/// merged or rejected is decided there, not here.
		/// </summary>
		public override int AddSupportedPrinterModels( string[] printerModelNames, int size)
		{
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.AddSupportedPrinterModels(printerModelNames, size);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Asks the settings worker to derive a broadcast address from ipAddress. The input is not
		/// parsed here, so a malformed address reaches the worker as it is.
		/// </summary>
		public override int GetBroadcastAddress(string ipAddress, out string bcastAddress)
		{
			// Defaults to "" rather than null, so on a failed call the caller gets an empty string
			// it can use safely, along with the error code.
			bcastAddress = "";
			IUATDiscoverySettings uatDiscoverySettings;
			try
			{
				uatDiscoverySettings = new CUATDiscoverySettings();
				
				return uatDiscoverySettings.GetBroadcastAddress(ipAddress, out bcastAddress);

			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Creates a printer group by name through CPrinterGroupManager. This and the following
		/// group methods each use a new manager per call and share nothing through this object.
		/// </summary>
		public override int AddPrinterGroup(string groupName)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager	= new CPrinterGroupManager();
				return printerGroupManager.AddPrinterGroup(groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Adds printers to a group. The printers are passed as a single string, not an array; this
		/// layer does not split it, so its layout is whatever CPrinterGroupManager expects.
		/// </summary>
		public override int AddPrintersToGroup(string printers, string groupName)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager	= new CPrinterGroupManager();
				return printerGroupManager.AddPrintersToGroup(printers, groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// The reverse shape of AddPrintersToGroup: one printer, identified by its MAC address,
		/// added to several groups that are packed into the single groups string.
		/// </summary>
		public override int AddPrinterToGroups(string printerMacAddress, string groups)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager	= new CPrinterGroupManager();
				return printerGroupManager.AddPrinterToGroups(printerMacAddress, groups);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Removes one printer from one group. isManualImport is passed straight through; how it
		/// changes the removal is defined only in the manager.
		/// </summary>
		public override int RemovePrinterFromGroup(string printerMacAddress, string groupName, bool isManualImport)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.RemovePrinterFromGroup(printerMacAddress, groupName, isManualImport);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}
		
		/// <summary>
		/// Deletes a whole printer group by name. What happens to its member printers is the
		/// manager's concern, since nothing here touches them.
		/// </summary>
		public override int RemovePrinterGroup(string groupName)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.RemovePrinterGroup(groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}
		
		/// <summary>
		/// The argument order matters: the existing name comes first and the new name second,
		/// matching the manager's parameters one to one.
		/// </summary>
		public override int RenamePrinterGroup(string oldGroupName, string newGroupName)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.RenamePrinterGroup(oldGroupName,newGroupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Moves a printer between two groups in one call, with the source before the destination.
		/// A failure anywhere comes back as a single error code; this layer gives no way to tell
		/// which side failed.
		/// </summary>
		public override int MovePrinter(string printerMacAddress,string srcGroup, string dstGroup)
		{
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.MovePrinter(printerMacAddress, srcGroup,dstGroup);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Returns every printer group in one string. It defaults to null, so a caller must check
		/// for null before parsing when the return code reports failure.
		/// </summary>
		public override int GetPrinterGroups(out string printerGroups)
		{
			printerGroups=null;
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.GetPrinterGroups(out printerGroups);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Looks up a single group by name and returns its description as a string. It defaults to
		/// null, as in GetPrinterGroups.
		/// </summary>
		public override int GetPrinterGroup(string printerGroupName,out string printerGroup)
		{
			printerGroup=null;
			IPrinterGroupManager printerGroupManager;
			try
			{
				printerGroupManager = new CPrinterGroupManager();
				return printerGroupManager.GetPrinterGroup(printerGroupName, out printerGroup);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Creates a user group through CUserGroupManager. The user-group methods mirror the
		/// printer-group ones, with a user name in place of a printer MAC address.
		/// </summary>
		public override int AddUserGroup(string groupName)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.AddUserGroup(groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Adds several users to one group. The users arrive packed into one string that this layer
		/// forwards without splitting.
		/// </summary>
		public override int AddUsersToGroup(string users, string groupName)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.AddUsersToGroup(users, groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Adds one user to several groups, which are given as one combined string.
		/// </summary>
		public override int AddUserToGroups(string userName, string groups)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.AddUserToGroups(userName, groups);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Removes a user from a group. Unlike RemovePrinterFromGroup, there is no flag to forward.
		/// </summary>
		public override int RemoveUserFromGroup(string userName, string groupName)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.RemoveUserFromGroup(userName, groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Deletes a user group by name through a new CUserGroupManager.
		/// </summary>
		public override int RemoveUserGroup(string groupName)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.RemoveUserGroup(groupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Renames a user group. The old name is the first argument and the new name the second.
		/// </summary>
		public override int RenameUserGroup(string oldGroupName, string newGroupName)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.RenameUserGroup(oldGroupName, newGroupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Moves a user from srcGroup to dstGroup in a single worker call, so the move is reported
		/// as one result code.
		/// </summary>
		public override int MoveUser(string userName, string srcGroup, string dstGroup)
		{
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.MoveUser(userName, srcGroup, dstGroup);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Returns all user groups in one string, or null if an exception was caught before the
		/// worker produced a value.
		/// </summary>
		public override int GetUserGroups(out string userGroups)
		{
			userGroups=null;
			IUserGroupManager userGroupManager;
			try
			{
				userGroupManager = new CUserGroupManager();
				return userGroupManager.GetUserGroups(out userGroups);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Lists report template names. bIsDefaultTemplate is forwarded to CReportTemplate to
		/// choose which set is listed. The result defaults to null on failure.
		/// </summary>
		public override int GetAllTemplateNames(bool bIsDefaultTemplate, out string templateNames)
		{
			templateNames=null;
			IUATReportTemplate objReportTemplate;
			try
			{
				objReportTemplate		=	new CReportTemplate();
				return	objReportTemplate.GetAllTemplateNames(bIsDefaultTemplate, out templateNames);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				// This catch uses the same logging form as the earlier methods, writing
				// SystemMessage and passing the error code as the event ID.
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Fetches axis data for report templates as one string. It defaults to "" rather than
		/// null, so callers get an empty string when the call fails.
		/// </summary>
		public override int GetAxisData(out string axisData)
		{
			axisData="";
			IUATReportTemplate objReportTemplate;
			try
			{
				objReportTemplate		=	new CReportTemplate();
				return	objReportTemplate.GetAxisData(out axisData);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Stores a custom template under templateName. The template body is an opaque string
		/// handed straight to CReportTemplate.
		/// </summary>
		public override int SaveCustomTemplate(string templateName, string template)
		{
			IUATReportTemplate objReportTemplate;
			try
			{
				objReportTemplate		=	new CReportTemplate();
				return  objReportTemplate.SaveCustomTemplate(templateName, template);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Fetches a template by name. IsdefaultTemplate tells the worker which set to search, so
		/// the same name can be looked up in either set. It returns "" on failure.
		/// </summary>
		public override int GetTemplate( string templateName, bool IsdefaultTemplate, out string template)
		{
			template="";
			IUATReportTemplate objReportTemplate;
			try
			{
				objReportTemplate		=	new CReportTemplate();
				return objReportTemplate.GetTemplate(templateName, IsdefaultTemplate, out template);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}
	
		/// <summary>
		/// Deletes a custom template by name. No flag is passed, so this method addresses custom
		/// templates only.
		/// </summary>
		public override int DeleteCustomTemplate(string templateName)
		{
			IUATReportTemplate objReportTemplate;
			try
			{
				objReportTemplate		=	new CReportTemplate();
				return objReportTemplate.DeleteCustomTemplate(templateName);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Lists saved report names through CReportGenerator, returned as one string that defaults
		/// to "".
		/// </summary>
		public override int GetAllReportNames(out string reportNames)
		{
			reportNames="";
			IUATReportGenerator objReportGenerator;
			try
			{
				objReportGenerator		=	new CReportGenerator();
				return objReportGenerator.GetAllReportNames(out reportNames);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Saves a report definition passed as one string, with no name parameter, so the name must
		/// be carried inside that string or derived by the worker.
		/// </summary>
		public override int SaveReport( string report)
		{
			IUATReportGenerator objReportGenerator;
			try
			{
				objReportGenerator		=	new CReportGenerator();
				return objReportGenerator.SaveReport(report);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads a saved report by name and returns "" if an exception was caught before the worker
		/// set a value.
		/// </summary>
		public override int GetReport(string reportName, out string report)
		{
			report="";
			IUATReportGenerator objReportGenerator;
			try
			{
				objReportGenerator		=	new CReportGenerator();
				return objReportGenerator.GetReport(reportName, out report);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Deletes a saved report by name through a new CReportGenerator.
		/// </summary>
		public override int DeleteReport(string reportName)
		{
			IUATReportGenerator objReportGenerator;
			try
			{
				objReportGenerator		=	new CReportGenerator();
				return objReportGenerator.DeleteReport(reportName);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Generates a report for a language code, a report name and a start and end date, all
		/// passed as strings. It returns five outputs through out parameters. The dates are not
		/// parsed here, so the worker alone defines their format.
		/// </summary>
		public override int GetGeneratedReport(	string lngCode, bool isScheduledReport, string reportName, string startDate, 
											string endDate, out string report, out int reportType, out string xmlReportFileName, 
											out string chartFileName, out string callContextName)
		{
			// All five outputs are defaulted, four to "" and reportType to 0, because C# requires
			// every out parameter to be assigned on every path, the catch paths included.
			report="";
			reportType=0;
			xmlReportFileName="";
			chartFileName="";
			callContextName="";
			IUATReportGenerator objReportGenerator;
			try
			{
				objReportGenerator		=	new CReportGenerator();
				// The out parameters pass through in the same order they are declared, so the
				// worker fills the caller's variables directly.
				return objReportGenerator.GetGeneratedReport(lngCode, isScheduledReport, reportName, startDate, endDate, 
																							out report, out reportType, out xmlReportFileName, 
																							out chartFileName, out callContextName);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Lists scheduled report names as an array with a separate count, through CReportSchedule.
		/// It returns null and 0 when an exception is caught.
		/// </summary>
		public override int GetAllScheduledReportNames( out string[] reportScheduleNames, out int reportScheduleNamesCount)
		{
			reportScheduleNames=null;
			reportScheduleNamesCount=0;
			IUATReportSchedule objReportSchedule;
			try
			{
				objReportSchedule		=	new CReportSchedule();
				return objReportSchedule.GetAllScheduledReportNames(out reportScheduleNames, out reportScheduleNamesCount);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

        /// <summary>
        /// The only method here that returns an int array: the file types the scheduler supports,
        /// plus their count. Defaults are null and 0, as for the string arrays.
        /// </summary>
        public override int GetAllSupportedFileTypes(out int[] fileTypes, out int fileTypesCount)
        {
            fileTypes = null;
            fileTypesCount = 0;
            IUATReportSchedule objReportSchedule;
            try
            {
                objReportSchedule = new CReportSchedule();
                return objReportSchedule.GetAllSupportedFileTypes(out fileTypes, out fileTypesCount);
            }
            catch (UATException uatExp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
                return (int)uatExp.ErrorCode;
            }
            catch (Exception exp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + exp.Message, System.Diagnostics.EventLogEntryType.Error);
                return (int)CUATErrorCode.UAT_E_UNKNOWN;
            }
        }

		/// <summary>
		/// Saves a report schedule given as a single string. Its name, timing and options are
		/// carried inside that string as CReportSchedule defines them.
		/// </summary>
		public override int SaveReportSchedule( string reportSchedule)
		{
			
			IUATReportSchedule objReportSchedule;
			try
			{
				objReportSchedule		=	new CReportSchedule();
				return objReportSchedule.SaveReportSchedule(reportSchedule);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads one schedule by name. It returns "" on a caught failure.
		/// </summary>
		public override int GetReportSchedule(string reportScheduleName, out string reportSchedule)
		{
			reportSchedule="";
			IUATReportSchedule objReportSchedule;
			try
			{
				objReportSchedule		=	new CReportSchedule();
				return objReportSchedule.GetReportSchedule(reportScheduleName, out reportSchedule);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Deletes a schedule by name through a new CReportSchedule.
		/// </summary>
		public override int DeleteReportSchedule(string reportScheduleName)
		{
			IUATReportSchedule objReportSchedule;
			try
			{
				objReportSchedule		=	new CReportSchedule();
				return objReportSchedule.DeleteReportSchedule(reportScheduleName);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Lists saved output file names with a count. It follows the same null and 0 defaults as
		/// the other array readers.
		/// </summary>
		public override int GetAllSavedFileNames(out string[] savedFileNames, out int savedFileNamesCount)
		{
			savedFileNames=null;
			savedFileNamesCount=0;
			IUATReportSchedule objReportSchedule;
			try
			{
				objReportSchedule		=	new CReportSchedule();
				return objReportSchedule.GetAllSavedFileNames(out savedFileNames, out savedFileNamesCount);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return	(int)uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return	(int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Getting configured OS details.
		/// </summary>
		/// <param name="os"></param>
		/// <returns></returns>
		public override int GetOS(out int os)
		{
			// The out value is set to 0 before the call. If CReportHelper.GetOS throws, the caller
			// therefore sees 0 together with the error code.
			os = 0;
			try
			{
				// Unlike the other methods, this calls a static method on CReportHelper and
				// creates no instance. The worker's result is cast to int before it is returned.
				return (int) CReportHelper.GetOS(out os);
			}
			catch(UATException uatExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+uatExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)uatExp.ErrorCode);
				return (int) uatExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Starts downloading job data for a target given as one string. That string can be a
		/// printer MAC address or a group name, and the usage data manager tells the two apart.
		/// </summary>
		public override int StartJobDataDownload(string printerMacOrGroupName)
		{
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.StartJobDataDownload(printerMacOrGroupName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Despite its question-style name, this passes a flag into CUsageDataManager rather than
		/// reading one. It returns only a result code.
		/// </summary>
		public override int IsCancelClicked(bool isCancelClicked)
		{
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				// The worker here is a new CUsageDataManager, as it was for StartJobDataDownload.
				// For this flag to affect a download started earlier, the manager has to keep it
				// outside its own instance.
				return usageDataManager.IsCancelClicked(isCancelClicked);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

        /// <summary>
        /// Returns status of  JobDataDownload of a given printer.
        /// </summary>
        /// <param name="printerMacAddress">mac address of printer</param>
        /// <param name="downloadStatus">Can be +ve or -ve. If -ve stands for success. value gives job id for which status is returned.
        /// Can be 0 if printerMacAddress does not correspond to any configured printer.</param>
        /// <returns>error code</returns>
        public override int GetJobDataDownloadStatus(string printerMacAddress, out int downloadStatus)
        {
            // 0 is also the value the existing description gives for a MAC address that matches no
            // configured printer. A caller must check the return code to tell that case from a
            // failed call.
            downloadStatus = 0;
            IUsageDataManager usageDataManager;

            try
            {
                usageDataManager = new CUsageDataManager();
                return usageDataManager.GetJobDataDownloadStatus(printerMacAddress, out downloadStatus);
            }
            catch (UATException UATExp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
                return (int)UATExp.ErrorCode;
            }
            catch (Exception exp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + exp.Message, System.Diagnostics.EventLogEntryType.Error);
                return (int)CUATErrorCode.UAT_E_UNKNOWN;
            }
        }

		/// <summary>
		/// Fetches usage data and a summary for one user, shaped by the named UI layout. Both
		/// outputs default to "".
		/// </summary>
		public override int GetUserUsageData(string userName, string uiLayoutName, out string usageData, out string usageSummary)
		{
			usageData="";
			usageSummary="";
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.GetUserUsageData(userName, uiLayoutName, out usageData, out usageSummary);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// The printer counterpart of GetUserUsageData. The printer is identified by MAC address
		/// and the same layout name is passed through.
		/// </summary>
		public override int GetPrinterUsageData(string printerMacAddress, string uiLayoutName, out string usageData, out string usageSummary)
		{
			usageData="";
			usageSummary="";
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.GetPrinterUsageData(printerMacAddress, uiLayoutName, out usageData, out usageSummary);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Fetches usage data for a user group. bAllCustomGroups is forwarded so the worker can
		/// widen the query beyond the named group.
		/// </summary>
		public override int GetUserGroupUsageData(string userGroupName, string uiLayoutName, bool bAllCustomGroups, out string usageData, out string usageSummary)
		{
			usageData="";
			usageSummary="";
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.GetUserGroupUsageData(userGroupName, uiLayoutName, bAllCustomGroups, out usageData, out usageSummary);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Like GetUserGroupUsageData but for printer groups, with an extra typeofnode string
		/// forwarded unchanged to the worker.
		/// </summary>
		public override int GetPrinterGroupUsageData(string printerGroupName, string uiLayoutName, bool bAllCustomGroups, string typeofnode, out string usageData, out string usageSummary)
		{
			usageData="";
			usageSummary="";
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.GetPrinterGroupUsageData(printerGroupName, uiLayoutName, bAllCustomGroups, typeofnode, out usageData, out usageSummary);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Turns usage tracking for one printer on or off according to bEnable. The printer is
		/// identified by MAC address.
		/// </summary>
		public override int EnablePrinter(string printerMacAddress, bool bEnable)
		{
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.EnablePrinter(printerMacAddress, bEnable);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads the SNMP community name together with the CSV file path and CSV flag, as one group
		/// of three values.
		/// </summary>
		public override int GetSNMPCommunityName(out string communityName, out string CSVFilePath, out bool IsCSVEnabled)
		{
			communityName="";
			CSVFilePath="";
			// IsCSVEnabled defaults to true. On failure the caller sees CSV as enabled, so the
			// return code must be checked first.
			IsCSVEnabled = true;
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.GetSNMPCommunityName(out communityName, out CSVFilePath, out IsCSVEnabled);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Writes back the same three values that GetSNMPCommunityName reads, in the same order.
		/// </summary>
		public override int SetSNMPCommunityName(string communityName, string CSVFilePath, bool IsCSVEnabled)
		{
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.SetSNMPCommunityName(communityName, CSVFilePath, IsCSVEnabled);
				
				
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Reads the job-data download schedule for one printer group through
		/// CUsageDataDownloadSettings. It returns "" if an exception was caught.
		/// </summary>
		public override int GetJobDataDownloadSchedule(string printerGroupName, out string downloadSchedule)
		{
			downloadSchedule="";
			IUsageDataDownloadSettings usageDataDownloadSettings;
			try
			{
				usageDataDownloadSettings = new CUsageDataDownloadSettings();
				return usageDataDownloadSettings.GetJobDataDownloadSchedule(printerGroupName, out downloadSchedule);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Stores a group's download schedule string. Its format is defined by the settings worker.
		/// </summary>
		public override int SetJobDataDownloadSchedule(string printerGroupName, string downloadSchedule)
		{
			IUsageDataDownloadSettings usageDataDownloadSettings;
			try
			{
				usageDataDownloadSettings = new CUsageDataDownloadSettings();
				return usageDataDownloadSettings.SetJobDataDownloadSchedule(printerGroupName, downloadSchedule);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Gets the current consumable cost for one printer model in the given language. This is
		/// one of two overloads, and which one runs is chosen at compile time by whether the second
		/// argument is a string or an ArrayList.
		/// </summary>
		public override int GetCurrentCost(string lngCode, string printerModel, out string currentCost)
		{
			currentCost="";
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				return consumableCostManager.GetCurrentCost(lngCode, printerModel, out currentCost);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// gets the current cost for a list of printer models, as used for a printer group
		/// </summary>
		/// <param name="lngCode"></param>
		/// <param name="printerModels"></param>
		/// <param name="currentCost"></param>
		/// <returns></returns>
		public override int GetCurrentCost(string lngCode, ArrayList printerModels, out string currentCost)
		{
			// Defaults to "", as in the single-model overload.
			currentCost="";
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				// The ArrayList is passed by reference to the worker, so any change the worker
				// makes to it is visible to the caller on this side of the call.
				return consumableCostManager.GetCurrentCost(lngCode, printerModels, out currentCost);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Stores new cost values, given as one string for the language code, through
		/// CConsumableCostManager.
		/// </summary>
		public override int UpdateNewCost(string lngCode, string newCost)
		{
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				return consumableCostManager.UpdateNewCost(lngCode, newCost);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Updates consumable capacity values, given as one string, for the language code.
		/// </summary>
		public override int UpdateConsumableCapacity(string lngCode, string capacityConsts)
		{
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				return consumableCostManager.UpdateConsumableCapacity(lngCode, capacityConsts);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Returns the cost lookup URL for a printer model, or "" if the call fails before the
		/// worker sets one.
		/// </summary>
		public override int GetConsumableCostURL(string printerModel, out string url)
		{
			url="";
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				return consumableCostManager.GetConsumableCostURL(printerModel, out url);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		#region Usage data

		/// <summary>
		/// Deletes usage records for a printer collection between two dates, all passed as strings.
		/// selectAllRecs is forwarded to let the worker cover every record. No date is parsed here.
		/// </summary>
		public override int DeleteUsageData(string strprinterCollection, string strstartDate, string strendDate, bool selectAllRecs)
		{
			IUsageDataManager usageDataManager;
			try
			{
				usageDataManager = new CUsageDataManager();
				return usageDataManager.DeleteUsageData(strprinterCollection, strstartDate, strendDate, selectAllRecs);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		#region Layouts and non-supplies cost
		/// <summary>
		/// Lists UI layout names for a language code. It uses CUILayoutManager and returns null and
		/// 0 when an exception is caught.
		/// </summary>
		public override int GetAllLayoutNames(string lngCode, out string[] layoutNames, out int size)
		{
			layoutNames = null;
			size = 0;

			IUILayoutManager UILayoutManager;
			try
			{
				UILayoutManager = new CUILayoutManager();
				return UILayoutManager.GetAllLayoutNames(lngCode, out layoutNames, out size);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		public override int GetLayout(string lngCode, string layoutName, out string layout)
		{
			// Defaults to null, unlike the usage-data strings, so a caller must check for null
			// when an error code comes back.
			layout = null;
			IUILayoutManager UILayoutManager;
			try
			{
				UILayoutManager = new CUILayoutManager();
				return UILayoutManager.GetLayout(lngCode, layoutName, out layout);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		/// <summary>
		/// Saves a layout under a name and language code. The layout body is an opaque string.
		/// </summary>
		public override int SaveLayout(string lngCode, string layoutName, string layout)
		{
			IUILayoutManager UILayoutManager;
			try
			{
				UILayoutManager = new CUILayoutManager();
				return UILayoutManager.SaveLayout(lngCode, layoutName, layout);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Deletes a layout by language code and name. Both are needed, so the same name can exist
		/// under several languages.
		/// </summary>
		public override int DeleteLayout(string lngCode, string layoutName)
		{
			IUILayoutManager UILayoutManager;
			try
			{
				UILayoutManager = new CUILayoutManager();
				return UILayoutManager.DeleteLayout(lngCode, layoutName);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Reads non-supplies cost data for one printer by MAC address through
		/// CNonSuppliesCostManager. It returns "" on failure.
		/// </summary>
		public override int GetNonSuppliesCost(string printerMacAddress, out string nonSuppliesCost)
		{
			nonSuppliesCost = "";
			INonSuppliesCostManager nonSuppliesCostManager;
			try
			{
				nonSuppliesCostManager = new CNonSuppliesCostManager();
				return nonSuppliesCostManager.GetNonSuppliesCost(printerMacAddress, out nonSuppliesCost);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}

		/// <summary>
		/// Writes non-supplies cost data given as a single string. No MAC address is passed, so the
		/// printer must be identified inside that string.
		/// </summary>
		public override int UpdateNonSuppliesCost(string nonSuppliesCost)
		{
			INonSuppliesCostManager nonSuppliesCostManager;
			try
			{
				nonSuppliesCostManager = new CNonSuppliesCostManager();
				return nonSuppliesCostManager.UpdateNonSuppliesCost(nonSuppliesCost);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}

		}
		#endregion

		/// <summary>
		/// Imports usage records given as one string through CUATImportManager, which is used by no
		/// other method here.
		/// </summary>
		public override int ImportUsageData( string usageRecords )
		{
			IUATImportManager objUATImportManager;
			try
			{
				objUATImportManager = new CUATImportManager();
				return objUATImportManager.ImportUsageData(usageRecords);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

        /// <summary>
        /// Imports job data for one printer from the file at xmlPath. This goes through
        /// CUsageDataManager, not the import manager used by ImportUsageData.
        /// </summary>
        public override int ImportJAR(string macAddress, string printerName, string printerIPAddress, string xmlPath)
        {
            IUsageDataManager objUsageDataManager;
            try
            {
                objUsageDataManager = new CUsageDataManager();
                return objUsageDataManager.ImportJAR(macAddress, printerName, printerIPAddress, xmlPath);
            }
            catch (UATException UATExp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
                return (int)UATExp.ErrorCode;
            }
            catch (Exception exp)
            {
                StackFrame objStackFrame = new StackFrame();
                System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name + ": " + exp.Message, System.Diagnostics.EventLogEntryType.Error);
                return (int)CUATErrorCode.UAT_E_UNKNOWN;
            }
        }

		#region Backup and restore
		/// <summary>
		/// This method returns list of files in usat data directory.
		/// </summary>
		/// <param name="fileNames">an output array given list of files as string</param>
		/// <param name="fileAttribute">an output array given creation time of files in corresponding array index of fileNames variable</param>
		/// <returns>zero for successfull completion</returns>
		public override int GetBackupFileList(out string[] fileNames,out string[] fileAttribute)
		{
			// Both arrays default to null. A caller reading them in parallel must check the return
			// code before indexing either one.
			fileNames=null;
			fileAttribute=null;
			IUATBackupManager objUATBackupManager;
			try
			{
				objUATBackupManager = new CUATBackupManager();
				return objUATBackupManager.GetBackupFileList(out fileNames,out fileAttribute);
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}
		/// <summary>
		/// This method backups usat data directory.
		/// </summary>
		/// <returns>zero for successfull completion</returns>
		public override int BackupData( string fileName )
		{
			IUATBackupManager objUATBackupManager;
			try
			{
				objUATBackupManager = new CUATBackupManager();
				return objUATBackupManager.BackupData( fileName );
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}
		/// <summary>
		/// This method restores already stored data in usat data directory
		/// </summary>
		/// <returns>zero for successfull completion</returns>
		public override int RestoreData( string fileName )
		{
			IUATBackupManager objUATBackupManager;
			try
			{
				objUATBackupManager = new CUATBackupManager();
				return objUATBackupManager.RestoreData( fileName );
			}
			catch(UATException UATExp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName, objStackFrame.GetMethod().Name+": "+UATExp.SystemMessage, System.Diagnostics.EventLogEntryType.Error, (int)UATExp.ErrorCode);
				return (int) UATExp.ErrorCode;
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}
		#endregion

		#region Currency, printing and version
		/// <summary>
		/// retrieves a server side currency as defined by user
		/// </summary>
		/// <param name="symbol"></param>
		/// <param name="code"></param>
		/// <returns></returns>
		public override int GetServerCurrency(out string symbol, out string code)
		{
			// Both outputs default to null rather than "", so a failed call leaves two nulls for
			// the caller.
			symbol=null;
			code=null;
			IConsumableCostManager consumableCostManager;
			try
			{
				consumableCostManager = new CConsumableCostManager();
				// This method has only a general catch. A UATException is therefore logged with
				// its Message and no event ID, and it becomes UAT_E_UNKNOWN instead of its own
				// error code.
				return consumableCostManager.GetServerCurrency(out symbol, out code);
			}
			catch(Exception exp)
			{
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}


		/// <summary>
		/// Prints a saved report for a date range given as strings. The scheduler is declared as
		/// the concrete CReportSchedule type rather than the interface used by the other schedule
		/// methods.
		/// </summary>
		public override int PrintReport(string reportName, string startDate, string endDate)
		{
			CReportSchedule scheduler;

			try
			{
				scheduler = new CReportSchedule();
				return scheduler.PrintReport(reportName,startDate,endDate);
			}
			catch(Exception exp)
			{
				// As in GetServerCurrency, a UATException falls into this general handler, so its
				// own error code is not returned.
				StackFrame objStackFrame= new StackFrame();
				System.Diagnostics.EventLog.WriteEntry(ServiceName,objStackFrame.GetMethod().Name+": "+exp.Message, System.Diagnostics.EventLogEntryType.Error);
				return (int)CUATErrorCode.UAT_E_UNKNOWN;
			}
		}

		public override int GetServerVersion(out string version)
		{
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			version = currentAssembly.GetName().Version.ToString();
			return 0;
		}
		#endregion

		#endregion
	}
}
