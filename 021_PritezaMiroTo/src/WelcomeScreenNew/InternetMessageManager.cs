using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// The operations "InternetMessage::": the messages of the PriteZa 360 service, received through
    /// Priteza360Helper.GetPriteZaMessages and kept with their read and deleted marks in the user data
    /// folder (Messages\Messages.dat); the message center and the welcome screen read them from here.
    /// </summary>
    internal static class InternetMessageManager
    {
        private static readonly object locker = new object();
        private static List<PritezaMessage> messages;
        private static string messagesFile;

        private static string MessagesFolder
        {
            get { return Path.Combine(PritezaSettings.UserDataPath, "Messages"); }
        }

        /// <summary>
        /// The kept messages, read again when the user data folder changed.
        /// </summary>
        private static List<PritezaMessage> Messages
        {
            get
            {
                string file = Path.Combine(MessagesFolder, "Messages.dat");
                if (messages == null || messagesFile != file)
                {
                    messages = new List<PritezaMessage>();
                    messagesFile = file;
                    if (File.Exists(file))
                    {
                        using (FileStream stream = File.OpenRead(file))
                        {
                            messages = (List<PritezaMessage>)new BinaryFormatter().Deserialize(stream);
                        }
                    }
                }
                return messages;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(MessagesFolder);
            using (FileStream stream = File.Create(messagesFile))
            {
                new BinaryFormatter().Serialize(stream, messages);
            }
        }

        /// <summary>
        /// Asks the service for the messages after the newest one kept, keeps those not yet kept and tells
        /// the main form how many are unread and how many arrived.
        /// </summary>
        public static object RecievePritezaMessages(params object[] parameters)
        {
            uint unread;
            uint arrived = 0;
            try
            {
                lock (locker)
                {
                    DateTime newest = Messages.Count == 0 ? DateTime.MinValue : Messages.Max(m => m.Date);
                    foreach (PriteZaMessage received in Priteza360Helper.GetPriteZaMessages(newest) ?? new List<PriteZaMessage>())
                    {
                        if (Messages.Any(m => m.MessageID == (uint)received.MessageID))
                        {
                            continue;
                        }

                        Messages.Add(new PritezaMessage((uint)received.MessageID, received.Header, received.Body)
                        {
                            BodyType = (MessageBodyType)(int)received.BodyType,
                            Type = (PritezaMessageType)(int)received.Type,
                            Date = received.Date,
                            RequireTranslation = received.RequireTranslation,
                            LenguageID = received.LenguageID,
                            HighPriority = received.HighPriority,
                            CountDaysWaitForTranslation = received.CountDaysWaitForTranslation
                        });
                        arrived++;
                    }
                    Save();
                    unread = (uint)Messages.Count(m => !m.IsRead && !m.IsDeleted);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("InternetMessage::RecievePritezaMessages", ex);
                return null;
            }

            if (ModuleImpl.MainForm != null)
            {
                OperationManager.Execute("void MiroTo::OnReceivePritezaMessages(int)", unread, arrived);
            }
            return null;
        }

        public static object GetAllMessages(params object[] parameters)
        {
            lock (locker)
            {
                return new List<PritezaMessage>(Messages);
            }
        }

        public static object GetMessageByID(params object[] parameters)
        {
            uint id = Convert.ToUInt32(parameters[0]);
            lock (locker)
            {
                return Messages.FirstOrDefault(m => m.MessageID == id);
            }
        }

        /// <summary>
        /// What the message's browser loads: the link of a link message, else a page written with the
        /// message's body.
        /// </summary>
        public static object GetMessageBodyByID(params object[] parameters)
        {
            PritezaMessage message = GetMessageByID(parameters) as PritezaMessage;
            if (message == null || string.IsNullOrEmpty(message.Body))
            {
                return null;
            }
            if (message.BodyType == MessageBodyType.Link)
            {
                return message.Body;
            }

            string page = Path.Combine(MessagesFolder, message.MessageID + ".html");
            Directory.CreateDirectory(MessagesFolder);
            File.WriteAllText(page, message.BodyType == MessageBodyType.Text
                ? "<html><body><pre>" + WebUtility.HtmlEncode(message.Body) + "</pre></body></html>"
                : message.Body);
            return page;
        }

        /// <summary>
        /// A message is first marked deleted (the message center can still show it), then removed.
        /// </summary>
        public static object RemoveMessage(params object[] parameters)
        {
            PritezaMessage message = parameters[0] as PritezaMessage;
            lock (locker)
            {
                PritezaMessage kept = message == null ? null : Messages.FirstOrDefault(m => m.MessageID == message.MessageID);
                if (kept == null)
                {
                    return null;
                }
                if (kept.IsDeleted)
                {
                    Messages.Remove(kept);
                }
                else
                {
                    kept.IsDeleted = true;
                }
                Save();
            }
            return null;
        }

        /// <summary>
        /// Shows the message of the ID, or without one the newest message not deleted, in its own window,
        /// and marks it read.
        /// </summary>
        public static object ShowPritezaInternetMessage(params object[] parameters)
        {
            PritezaMessage message;
            lock (locker)
            {
                message = parameters != null && parameters.Length > 1
                    ? GetMessageByID(parameters[1]) as PritezaMessage
                    : Messages.Where(m => !m.IsDeleted).OrderByDescending(m => m.Date).FirstOrDefault();
                if (message == null)
                {
                    return null;
                }
                message.IsRead = true;
                Save();
            }

            InternetMessageForm form = new InternetMessageForm(message.Header, GetMessageBodyByID(message.MessageID) as string);
            form.Show(parameters != null && parameters.Length > 0 ? parameters[0] as Form : null);
            return null;
        }
    }
}
