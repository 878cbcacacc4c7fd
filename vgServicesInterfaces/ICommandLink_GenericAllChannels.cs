using System;


namespace vgServicesInterfaces
{
    // The engine's remoting object as the command-link clients (vgServices,
    // VoiceGuide.Activity.Client) reach it: the remoting commands plus those that ILineCommandLink
    // adds.
    public interface ICommandLink_GenericAllChannels : IvgEngineCommandLink_Remoting
    {
        string Action(int iLineId, string sAction, int iParam1, int iParam2, int iParam3, string sParam1, string sParam2, string sParam3);

        string Trace(int iLineId, string sLogInfo);

        string Trace_NoPrefix(int iLineId, string sLogInfo);

        int conf_create(string iLineId_New1, string sPartyType_New1, string iLineId_New2, string sPartyType_New2, string iLineId_New3, string sPartyType_New3, string sOptions);

        int conf_add(string iLineId_InConf, string iLineId_New, string sPartyType_New, string sOptions);

        int conf_remove(string iLineId_ToRemove, string sOptions);

        int conf_change(string iLineId_ToChange, string sPartyType_New, string sOptions);
    }
}
