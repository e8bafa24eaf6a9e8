/*
 * Answers the console command "dumps" by writing one log line per scene entity: its index, its
 * name (or its datamodel name when the name is null), whether it is enabled, and its parameter
 * names separated by spaces. The response gives only the number of entities written.
 */
using System.Linq;
using System.Text;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    using Scene = Priteza.JALRILIO.Scene.Scene;
    /// <summary>
    /// Console command "dumps": writes every entity of the scene, with its parameter names, to
    /// the log.
    /// </summary>
    public class DumpsConsoleCommand : ConsoleCommand
    {
        private readonly Scene m_scene;

        public DumpsConsoleCommand(Scene scene)
            : base("dumps", "Dump the scene entities to the log. Usage dumps")
        {
            m_scene = scene;
        }

        public override bool Execute(string[] arguments, out string responseMessage)
        {
            if (arguments.Length != 0)
            {
                responseMessage = null;
                return false;
            }

            // The entities are copied to a list once, so the indexes and the final count come from
            // the same snapshot; with no entities nothing is logged and the response reads "0
            // scene entities dumped to the log".
            var entities = m_scene.Entities.ToList();
            for (int i = 0; i < entities.Count; i++)
            {
                SceneEntity entity = entities[i];
                var line = new StringBuilder();
                line.AppendFormat("[{0}] {1} enabled={2}:", i, entity.Name ?? entity.DatamodelName, entity.IsEnabled);
                foreach (var parameter in entity.Parameters)
                {
                    line.Append(' ').Append(parameter.Name);
                }
                VE2Logger.WriteLine(line.ToString());
            }

            responseMessage = entities.Count + " scene entities dumped to the log";
            return true;
        }
    }
}
