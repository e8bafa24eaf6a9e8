using System;

namespace Priteza.Datamodel.Drametro {
    /// <summary>
    /// Thrown for Drametro database failures, carrying only a message and no inner exception.
    /// </summary>
    public class DrametroDBException : Exception {
        public DrametroDBException(string message)
            : base(message) {
        }
    }
}
