/*
 * Base for objects that refresh a subject. It keeps the subject and calls the abstract Update each
 * time the subject raises Activating, so pending changes show on activation. Dispose unhooks that
 * handler.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System;


    public abstract class SubjectUpdator : IDisposable
    {
        private IObservable subject;

        public abstract void Invalidate(object sender, object obj, ChangeAspect aspect);
        public abstract void Update();


        protected SubjectUpdator(IObservable subject)
        {
            this.subject = subject;
            if (subject != null)
                subject.Activating += SubjectActivated;
        }

        public IObservable Subject
        {
            get { return this.subject; }
        }

        public bool IsActive
        {
            // An updator without a subject counts as active, so it refreshes whenever asked.
            get { return (this.Subject == null) ? true : this.Subject.IsActive; }
        }

        private void SubjectActivated(object sender, EventArgs e)
        {
            this.Update();
        }

        #region Члены IDisposable

        public void Dispose()
        {
            if (this.Subject != null)
                this.Subject.Activating -= this.SubjectActivated;
        }

        #endregion
    }
}
