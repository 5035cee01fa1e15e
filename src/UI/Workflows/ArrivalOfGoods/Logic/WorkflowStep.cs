/*
 * Describes one workflow step: its name, category, description and target tab, flags for printing,
 * showing a message box and closing the window, and an optional action, label and picture. The
 * three flags default to false; the action, label and picture default to null.
 */
using System;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class WorkflowStep
    {
        public string StepName { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string TargetTab { get; set; }
        public bool RequiresPrinting { get; set; } = false;
        public bool ShowMessageBox { get; set; } = false;
        public bool CloseWindow { get; set; } = false;
        public Action ActionToInvoke { get; set; }   // optional aktion
        public LabelInfo Label { get; set; }         // optional label
        public PictureInfo Picture { get; set; }     // optional bild

        public class LabelInfo
        {
            public string CaseNoText { get; set; }
            public string Content { get; set; }
        }

        public class PictureInfo
        {
            public string Path { get; set; }
        }
    }
}
