using System;
using System.Runtime;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;
using System.Security.Policy;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Serialization.Configuration;

namespace SiedlerSim.Common
{
    /// <summary>
    /// Shared contract so any simulation result exposes its elapsed time the same way.
    /// </summary>
    public interface IResultDuration
    {
        /// <summary>
        /// Settable so callers can record elapsed time after a result is created.
        /// </summary>
        TimeSpan Duration { get; set; }
    }
}
