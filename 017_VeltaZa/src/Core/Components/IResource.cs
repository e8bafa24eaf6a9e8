using System;
using VeltaZa.Core.Rendering;

namespace VeltaZa.Core.Components
{
    /// <summary>
    /// The expected order is Initialize, then OnLoadContent; OnUnloadContent undoes loading and
    /// Dispose releases. ResourceCollection replays the missing steps for items added late.
    /// </summary>
    public interface IResource : IDisposable
    {
        // Summary:
        //     Initializes resource.
        //
        // Parameters:
        //   graphicsDeviceManager:
        //     The GraphicsDeviceManager class does not inherit from
        //     System.ComponentModel.Component, it does provide access to
        //     GraphicsDevice instance.
        void Initialize(GraphicsDeviceManager graphicsDeviceManager);

        // Summary:
        //     Loades content from file system.
        void OnLoadContent();

        // Summary:
        //     Unloades content from resource.
        void OnUnloadContent();
    }
}
