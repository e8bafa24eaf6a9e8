using System;
using System.Collections.Generic;
using System.Linq;
using ApertureCommands;
using Light = Priteza.Datamodel.Architect.Lights.Light;

namespace WPFControls
{
    /// <summary>
    /// The main window's entry for changes the WPF explorers make to the document.
    /// </summary>
    public static class MainWindow
    {
        /// <summary>
        /// Sets each light's brightness (lumen) as one undo step; with blankInvoke the change is made
        /// without an undo step or view refresh, as while a slider is being dragged.
        /// </summary>
        public static void SetInsideLightBrightness(List<(Light, double)> lightData, bool blankInvoke)
        {
            var command = new BatchBrightnessCommand(lightData.Select(data => Tuple.Create(data.Item1, data.Item2)).ToList(), false);
            if (blankInvoke)
                command.BlankInvoke();
            else
                command.Invoke();
        }
    }
}
