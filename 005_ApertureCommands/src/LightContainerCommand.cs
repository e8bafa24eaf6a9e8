using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Команда работы с контейнером точечных источников света.
    /// </summary>
    public partial class LightContainerCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get { return EditLightContainerCommand.IsWholeContainerSelected(); }
        }

        public override bool IsEnabled
        {
            get { return Get.CurLight?.Container != null; }
        }

        protected override void OnInitialize()
        {
            // Available only while the current light's whole container is selected.
            this.ApplyToContainer();
        }

        /// <summary>
        /// Dissolves the current light's container: each of its lights becomes a single light
        /// again, as one undo step.
        /// </summary>
        private void ApplyToContainer()
        {
            LightContainer container = Get.CurLight?.Container;
            if (container == null)
            {
                return;
            }
            CumulativeCommand command = new CumulativeCommand(CommandsStrings.UNGROUP);
            foreach (Light light in container.GetLights())
            {
                command.Add(new AssignLightContainerCommand(light, null));
            }
            command.Invoke(true);
        }
    }
}
