using System;
using System.Collections.Generic;

namespace SFCEditor
{
    public class BuildToTelretia_ATMT : Build
    {
        private ChartData data;

        public BuildToTelretia_ATMT(ChartData cd)
        {
            data = cd;
        }

        public override bool Validate()
        {
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();
            return true;
        }

        public override bool BuildChart()
        {
            return false;
        }
    }
}
