// Plain stand-in for the terminal host's plug-in SDK (Common): only what the plug-in uses.
using System;
using System.Configuration;

namespace Travelport.Smartpoint.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPointPluginAttribute : Attribute
    {
        public string Developer { get; set; }
        public string Company { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
    }

    public abstract class HostPlugin
    {
        public abstract void Execute();
    }

    public class IndividualConfigFileSettingsProvider : LocalFileSettingsProvider
    {
    }
}
