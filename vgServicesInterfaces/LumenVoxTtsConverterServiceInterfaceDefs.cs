/*
 * Declares a duplex WCF contract for queuing text-to-speech jobs. QueTtsTask submits text,
 * language, voice and an output file name along with line, port and task ids. A result is later
 * pushed back through the one-way NotifyTtsGenerateResult callback, carrying an error code, a
 * description and output files, tagged with the line and task id.
 */
using System.ServiceModel;

namespace vgServicesInterfaces
{
	// IServiceLumenVoxTts SERVICE SERVER INTERFACE DEFINITION. --------------------------------
	[ServiceContract(CallbackContract=typeof(IServiceLumenVoxTtsCallback))]
	public interface IServiceLumenVoxTts
	{
		[OperationContract]
		string QueTtsTask(int iLineId, int iPortId, int iTaskId, string strTaskInfo, int iParam1, int iParam2, int iParam3, int iParam4, int iParam5, string strTtsText, string strFilenameToSaveInto, string strLanguage, string strVoice, string strParam5);
	}
	
	
	// IServiceLumenVoxTts SERVICE CLIENT INTERFACE DEFINITION. --------------------------------
	public interface IServiceLumenVoxTtsCallback
	{
		[OperationContract(IsOneWay = true)]   //CallbackContract
		void NotifyTtsGenerateResult(int iLineId, int iTaskID, int iErrCode, string sErrDescr, string sManaged_FilesOut);
	}
}
