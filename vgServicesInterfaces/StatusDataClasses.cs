namespace vgServicesInterfaces
{
    // Data classes returned by the IRest and IPortStatus contracts; nothing in the project reads
    // their members.
    public class clsPortState { }
    public class clsPortStatusMisc { }
    public class clsPortStatusForDisplay { }
    public class clsPortStatusForDisplay_v2 { }
    public class clsPortStatusForDisplay_v3 { }
    public class clsStatsIvrLive { }
    public class clsStatsIvrForGraph { }
    public class clsStatsDialerCampaign { }
    public class clsStatusPredictiveDialerEngine { }
    public class clsStatsAcdQueue { }
    public class clsStatsAcdAgent { }
}
