/*
 * Opens the advanced light properties form through OperationManager, either for a given set of
 * lights or with no parameter. The public constructor casts each light of a LightCollection to
 * ICommonLightPropertiesProvider and keeps the list. The internal constructor leaves the list
 * null, which selects the parameterless operation.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Module.Operations;

namespace ApertureCommands
{
    /// <summary>
    /// Команда открытия формы расширенных свойств источников света.
    /// </summary>
    public partial class AdvancedLightPropertiesCommand : LightCommandBase3
    {
        private List<ICommonLightPropertiesProvider> _providers;

        private bool _available;

        /// <summary>
        /// Both other constructors chain here with true, so IsAvailable is true for instances built
        /// through them.
        /// </summary>
        private AdvancedLightPropertiesCommand(bool available)
        {
            _available = available;
        }

        internal AdvancedLightPropertiesCommand() : this(true)
        {
        }

        public AdvancedLightPropertiesCommand(LightCollection lights) : this(true)
        {
            _providers = new List<ICommonLightPropertiesProvider>();
            // A direct cast, so any light that does not implement ICommonLightPropertiesProvider
            // throws InvalidCastException here.
            foreach (Light light in lights)
                _providers.Add((ICommonLightPropertiesProvider)light);
        }

        public override bool IsEnabled
        {
            get { return true; }
        }

        public override bool IsAvailable
        {
            get { return _available; }
        }

        protected override void OnInitialize()
        {
            if (_providers != null)
            {
                // The provider list travels as the single element of the argument array.
                OperationManager.Instance.Execute("void LevelEditor::ShowAdvancedLightPropertiesFormWithParam()", new object[] { _providers });
                return;
            }

            OperationManager.Instance.Execute("void LevelEditor::ShowAdvancedLightPropertiesForm()", Array.Empty<object>());
        }
    }
}
