/*
 * Declares a REST contract covering IVR port state, call statistics, dialer campaigns and engine
 * state, and ACD queue and agent statistics. Every route is a GET except the one VoiceGuide
 * action, which is a POST. Most routes return JSON lists or stats objects. The historical and PDF
 * routes return a Stream, which WCF writes to the response body as raw bytes instead of
 * serialising it. Several routes share the /ivr/calls prefix. WCF URI template matching prefers
 * literal segments over variables, which is what keeps these overlapping templates apart.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;
using System.Collections.Generic;

namespace vgServicesInterfaces
{
	// Rest SERVICE SERVER INTERFACE DEFINITION. ---------------------------------------------------------
	[ServiceContract()]
	public interface IRest
	{
		/// <summary>
		/// The bare /ivr/ports form takes no argument. The route below receives its last path
		/// segment as an unparsed string, whether it holds an index, a keyword or a list.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/ports", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortState> api_v1_ivr_ports();
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/ports/{sIdxOrAllOrList}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsPortState> api_v1_ivr_ports_id(string sIdxOrAllOrList);

		// ------ /ivr/. ------
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<int> api_v1_ivr_calls();

		// -- /ivr/.../... --
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/group/historical")]
		Stream api_v1_ivr_calls_group_historical();
		/// <summary>
		/// The literal group/live and group/historical paths outrank the
		/// /ivr/calls/{sInOut}/{sTimeRange} template, so these requests never reach the time-range
		/// operation.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/group/live", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		clsStatsIvrLive api_v1_ivr_calls_group_live();
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<int> api_v1_ivr_calls_inout(string sInOut);
		/// <summary>
		/// The literal count segment outranks the {sTimeRange} variable, so /ivr/calls/x/count
		/// lands here rather than in the time-range operation.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}/count", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<int> api_v1_ivr_calls_inout_count(string sInOut);
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}/labels", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<string> api_v1_ivr_calls_inout_labels(string sInOut);
		/// <summary>
		/// This route is reached only when the last segment is none of the literals count, labels,
		/// detail or pdf. For example, /ivr/calls/a/b binds sInOut to a and sTimeRange to b.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}/{sTimeRange}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<int> api_v1_ivr_calls_inout_timerange(string sInOut, string sTimeRange);
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}/detail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		clsStatsIvrForGraph api_v1_ivr_calls_inout_detail(string sInOut);
		/// <summary>
		/// The JSON ResponseFormat has no effect on a Stream return: the bytes the implementation
		/// writes become the response body unchanged.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/ivr/calls/{sInOut}/pdf", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		Stream api_v1_ivr_calls_inout_time_bin_port_PDF(string sInOut);

		// ------ /dialer/. ------
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsDialerCampaign> api_v1_dialer();

		// -- /dialer/.../... --
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/labels", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<string> api_v1_dialer_labels();
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/detail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<int> api_v1_dialer_detail();
		/// <summary>
		/// Like the IVR PDF route, this returns a raw Stream that bypasses JSON serialisation.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/pdf", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		Stream api_v1_dialer_pdf();

		// -- /dialer/campaigns/... ---
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/campaigns", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsDialerCampaign> api_v1_dialer_campaigns();
		/// <summary>
		/// The campaign name is captured from one path segment. /dialer/state and /dialer/labels
		/// don't collide with it because they sit one level higher.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/campaigns/{sCampaignName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsDialerCampaign> api_v1_dialer_campaigns_id(string sCampaignName);
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/dialer/state", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		clsStatusPredictiveDialerEngine api_v1_dialer_state();
		// ------ /acd/. ------
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/acd/queues", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsAcdQueue> api_v1_acd_queues();

		// -- /acd/queue/.../... --
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/acd/queues/{sAcdQueueName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsAcdQueue> api_v1_acd_queues_id(string sAcdQueueName);
		// ------ /acd/agent/. --------- /acd/agent/AGENTID
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/acd/agents", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsAcdAgent> stats_acd_agent_all_today();
		/// <summary>
		/// The agent id arrives as a string segment, so this one route accepts any segment text as
		/// the id.
		/// </summary>
		[OperationContract]
		[WebInvoke(Method = "GET", UriTemplate = "/acd/agents/{sAgentId}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		List<clsStatsAcdAgent> stats_acd_agent_PARAM_idname(string sAgentId);

		// --------------- VoiceGuide SPECIFIC FUNCTIONS ------------------------
		[OperationContract]
		[WebInvoke(Method = "POST", UriTemplate = "/voiceguide/action", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
		string voiceguide_action_generic();
	}
}
