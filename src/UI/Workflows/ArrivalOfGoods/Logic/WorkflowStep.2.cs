/*
 * A plain property bag with no behaviour of its own: several strings, three bool flags and a
 * LinkedMethod delegate. Nothing here validates or defaults these values, so strings start as
 * null, flags as false and LinkedMethod as null.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.GlobalConsts;
using System;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    /// <summary>
    /// Dataclass für die Inhalte des Workflows.
    /// </summary>
    public class WorkflowStep
    {
        public string Category { get; set; }
        public string Name { get; set; }
        public string Information { get; set; }
        public string TabControl { get; set; }
        public string CaseNoInformation { get; set; }
        public bool PrintingRequiredNo { get; set; }
        public string CaseNoLabelContent { get; set; }
        public bool ShowMessageBoxNo { get; set; }
        public bool CloseWindowNo { get; set; }
        /// <summary>
        /// Invoking this while it is null throws a NullReferenceException, so callers need a null
        /// check.
        /// </summary>
        public Action LinkedMethod { get; set; }
        public string Pictures { get; set; }
    }
}
