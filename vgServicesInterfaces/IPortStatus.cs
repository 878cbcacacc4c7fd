/*
 * Declares a WCF contract for a port-status service reached over WebHttp. Most operations are GET
 * requests keyed by a port number in the query string, and each returns JSON. The contract also
 * exposes version and licence queries and a generic port action sent as a wrapped POST body.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;  //WcfRestContracts
using System.Collections.Generic;

namespace vgServicesInterfaces
{
	// PortStatus SERVICE SERVER INTERFACE DEFINITION. ---------------------------------------------------------
	[ServiceContract()]
	public interface IPortStatus
	{
		/// <summary>
		/// With no UriTemplate, WebGet maps this operation to a GET on its own name, and the int
		/// comes back as a bare JSON number.
		/// </summary>
		[OperationContract]
		[WebGet(ResponseFormat = WebMessageFormat.Json)]
		int Count();

		/// <summary>
		/// The port query value is bound to iPort by name, so a value that can't convert to int is
		/// rejected before the operation runs.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/State_Misc?port={iPort}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortStatusMisc> State_Misc(int iPort);

		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/State_ForDisplay?port={iPort}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortStatusForDisplay> State_ForDisplay(int iPort);

		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/State_ForDisplay_v2?port={iPort}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortStatusForDisplay_v2> State_ForDisplay_v2(int iPort);

		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/State_ForDisplay_v3?port={iPort}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortStatusForDisplay_v3> State_ForDisplay_v3(int iPort);

		[OperationContract]
		[WebGet (ResponseFormat = WebMessageFormat.Json)]
		string Version();

		[OperationContract]
		[WebGet(ResponseFormat = WebMessageFormat.Json)]
		string LicenseDetails();

		// v4.5.116 added for WebHttp/REST JavaScript access, and for remote operational control (no direct PortCommand connection required)
		[OperationContract]
		string Action_Hangup(int iPort);
		/// <summary>
		/// WebInvoke with no Method defaults to POST. The Wrapped style expects the eight arguments
		/// as named members of one request wrapper, and wraps the string reply the same way.
		/// </summary>
		[OperationContract]
		[WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped)]
		string Action(int iPort, string sAction, int iParam1, int iParam2, int iParam3, string sParam1, string sParam2, string sParam3);
	}
}
