namespace Priteza.JALRILIO.Core
{
    using Priteza.JALRILIO.Graphics;

    /// <summary>Plugin interface.</summary>
    public interface IPlugin
    {
        /// <summary>Called once when plugins are loaded.</summary>
        /// <param name="renderSystem">Current render system.</param>
        void Load(RenderSystem renderSystem);

        /// <summary>Called once when plugins are unloaded.</summary>
        void Unload();
    }
}
