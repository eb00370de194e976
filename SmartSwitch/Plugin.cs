/*
 * Plugin entry point: Execute only subscribes to the host's ready event, and the UI manager view
 * model is created once that event fires. Its constructor then loads the active configuration and
 * installs the header button, the watermark layer and the event handlers.
 */
using Travelport.Smartpoint.Common;
using Travelport.Smartpoint.Helpers.Core;
using SmartSwitch.ViewModels;
namespace SmartSwitch
{
    [SmartPointPlugin(
                      Developer = "Alex Sample",
                      Company = "Sample Software",
                      Description = "SmartSwitch",
                      Id = "804066a4-a437-4dbf-ab25-0eae277a50b4")]
    public class Plugin : HostPlugin
    {
        protected UIManagerViewModel UIManager { get; set; }
        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += Instance_OnSmartpointReady;
        }
        private void Instance_OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // The constructor touches the PNR viewer and the terminal window, so it runs only
            // after the host reports ready.
            UIManager = new UIManagerViewModel();                                
        }
    }
}
