/*
 * Types lines into ConsoleInputProcessor as key presses and checks that Up recalls earlier
 * entries, newest first, and that Backspace trims the recalled text.
 */
using System.Windows.Forms;
using Priteza.JALRILIO.Scene;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class ConsoleInputProcessorTests
    {
        /// <summary>A key as the viewer passes it: letters with their character, other keys with '\0'.</summary>
        private static void Press(ConsoleInputProcessor console, Keys key, char keyChar = '\0') =>
            console.ProcessKeyPressed((int)key, keyChar, false, false, false);

        private static void Enter(ConsoleInputProcessor console, string line)
        {
            // Each letter maps to a key by its offset from 'a', so this helper types only
            // lowercase 'a' to 'z' correctly; Enter then submits the line.
            foreach (char c in line)
                Press(console, Keys.A + (c - 'a'), c);
            Press(console, Keys.Enter);
        }

        [Fact]
        public void UpBrowsesOlderEntriesAndBackspaceDeletesTheLastCharacter()
        {
            var console = new ConsoleInputProcessor();
            Enter(console, "look");
            Enter(console, "perf");

            // The first Up shows the newest entry "perf", and the second goes back to "look".
            Press(console, Keys.Up);
            Assert.Equal("perf", console.Message.ToString());
            Press(console, Keys.Up);
            Assert.Equal("look", console.Message.ToString());

            // Backspace edits the recalled entry, cutting "look" to "loo".
            Press(console, Keys.Back);
            Assert.Equal("loo", console.Message.ToString());
        }
    }
}
