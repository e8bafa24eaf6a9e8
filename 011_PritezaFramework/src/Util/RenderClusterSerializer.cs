/*
 * Keeps an in-memory XDocument describing render cluster machines. Each machine carries enabled,
 * priority and cores attributes plus name, ip and port child elements. LoadRenderClusterXml must
 * run first, since doc stays null until then; AddIpAddress, RemoveMachine, ReadData and SaveDoc
 * all work on that document, and changes reach disk only through SaveDoc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Priteza.Framework.Util
{
    public class RenderClusterSerializer
    {
        /// <summary>
        /// Null until LoadRenderClusterXml runs.
        /// </summary>
        private XDocument doc;

        /// <summary>
        /// Whatever its name suggests, this always writes a fresh document holding only an empty
        /// machines root, replacing any file already at that path.
        /// </summary>
        public void CreateOrLoadRenderClusterXml(string pathToServerList)
        {
            //пустая xml-ка
            XDocument clusterHostsXmlDoc = new XDocument(
                new XDeclaration("1.0", Encoding.UTF8.HeaderName, string.Empty),
                new XComment("Xml Document"));
            //корневой элемент машины
            XElement machines = new XElement("machines");
            clusterHostsXmlDoc.Add(machines);
            clusterHostsXmlDoc.Save(pathToServerList);
        }

        public void LoadRenderClusterXml(string pathToServerListXml)
        {
            // A missing file is first created empty, so the load that follows always finds a
            // machines root.
            if (!File.Exists(pathToServerListXml))
            {
                CreateOrLoadRenderClusterXml(pathToServerListXml);
            }
            doc = XDocument.Load(pathToServerListXml);
        }

        /// <summary>
        /// Добавить хост
        /// </summary>
        /// <param name="server"></param>
        public void AddIpAddress(RenderClusterData server)
        {
            // The new machine is appended after any existing ones; duplicate IPs are not checked
            // for.
            doc.Root.Add(

                    new XElement("machine",
                                  new XAttribute("enabled", server.isEnabled),
                                  new XAttribute("priority", server.priority),
                                  new XAttribute("cores", server.cores),
                                   new XElement("name", server.serverName),
                                   new XElement("ip", server.ip),
                                   new XElement("port", server.port)
                                    )

                                    );
        }

        /// <summary>
        ///  Удалить хост
        /// </summary>
        /// <param name="ip"></param>
        public void RemoveMachine(string ip)
        {
            // Matches on any ip element inside the machine whose text equals the argument exactly.
            foreach (var Machines in doc.Root.Elements("machine"))
            {
                if (Machines.Descendants("ip").FirstOrDefault(a => a.Value == ip) != null)
                {
                    Machines.Remove();
                    // Stops at the first match, so when several machines share an IP only one is
                    // removed.
                    break;
                }
            }
        }

        /// <summary>
        /// Save File
        /// </summary>
        /// <param name="path"></param>
        public void SaveDoc(string path)
        {
            // The path may differ from the one loaded; only this call writes changes to disk.
            doc.Save(path);
        }

        public List<RenderClusterData> ReadData()
        {
            List<RenderClusterData> listClusterHosts = new List<RenderClusterData>();

            //читает содержимое файла
            foreach (var Machine in doc.Root.Elements("machine"))
            {
                // Every machine must have name, ip and port elements, because .Value is read from
                // FirstOrDefault without a null check.
                string name = Machine.Descendants("name").FirstOrDefault().Value;
                string ip = Machine.Descendants("ip").FirstOrDefault().Value;
                string port = Machine.Descendants("port").FirstOrDefault().Value;
                // Priority is taken from the attribute, or else from a priority child element; a
                // value that is missing or not a number gives 0.
                int.TryParse(Machine.Attribute("priority")?.Value ?? Machine.Descendants("priority")?.FirstOrDefault()?.Value, out var priority);
                // An enabled or cores value that is missing or cannot be parsed gives false or 0.
                bool.TryParse(Machine?.Attribute("enabled")?.Value, out var enabled);
                int.TryParse(Machine?.Attribute("cores")?.Value, out var cores);

                listClusterHosts.Add(new RenderClusterData(ip, port, name, priority, cores, enabled));
            }
            return listClusterHosts;
        }
    }
}
