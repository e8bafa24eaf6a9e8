using System;

namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
    }
}
