/*
 * Top-level export shape pairing session info with a driver list.
 */
using System.Collections.Generic;

namespace TeamTelemetry_F1_2023
{
    class JsonExport
    {
        public JsonSessionInfo SessionInfo { get; set; }

        public List<Json_Driver> Driver { get; set; }

    }

}
