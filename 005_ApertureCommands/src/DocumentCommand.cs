/*
 * DoCommand hands Get.Document to the abstract Execute, so subclasses work on an explicit
 * Document; the base description starts empty.
 */
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public abstract class DocumentCommand : Command
    {
        public DocumentCommand()
            : base("")
        {
        }

        public abstract Command Execute(Document document);

        protected override Command DoCommand()
        {
            return Execute(Get.Document);
        }
    }
}
