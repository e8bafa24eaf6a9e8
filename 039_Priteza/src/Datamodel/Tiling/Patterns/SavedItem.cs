/*
 * Stores a pattern group with only the element templates it uses, renumbered into a local range
 * starting at 0, so the pair can be saved and loaded on its own. The constructor works on clones,
 * numbers templates in order of first use and gives every element a fresh element index.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Priteza.Datamodel.Tiling.Patterns
{
	/// <summary>
	/// Class for saving and loading pattern
    /// </summary>
	[Serializable]
	public class SavedItem: ISerializable
	{
        #region Constructors...
        public SavedItem(PatternGroup mainGroup, TemplateManager templateManager)
        {
            // The group and the templates are cloned, so renumbering below changes only this saved
            // copy and never the caller's elements or templates.
            m_mainGroup   = (PatternGroup)mainGroup.Clone();
            m_templateList = new ArrayList();
            ArrayList templates = templateManager.Clone().Templates;

            // Turn into local templates     
            foreach (PatternElement el in m_mainGroup)
            {
                // templates is indexed by the element's template number, so numbers are taken to
                // be list positions. Each used template is added once, in order of first use.
                if (!m_templateList.Contains(templates[el.Template]))
                {
                    m_templateList.Add(templates[el.Template]);
                }
            }
          
            // New numbers start at the manager's template count N, above the old numbers. This way
            // an element renumbered for one template is not matched again by a later template
            // whose old number equals the new one.
            int newIndex = templateManager.Templates.Count;
            // 2N - (N - M) equals N + M, where M is the number of used templates. A template's
            // extra elements get indexes after the M indexes reserved for each template's first
            // element.
            int newElIndex = templateManager.Templates.Count*2 - (templateManager.Templates.Count - m_templateList.Count);
            foreach (ElementTemplate template in m_templateList)
            {
                bool bUsed=false;
                // refresh elements
                foreach (PatternElement el in m_mainGroup)
                {
                    if (el.Template == template.Number)
                    {
                        if (bUsed)
                        {
                            el.ElementIndex = newElIndex++;
                        }
                        else
                        {
                            el.ElementIndex = newIndex;
                            bUsed=true;
                        }
                        el.Template = newIndex;
                    }
                }
                // refresh tempaltes
                template.Number = newIndex++;
            }
            // local templates are numbered from 0
            foreach (object templObj in m_templateList)
            {
                ((ElementTemplate)templObj).Number = ((ElementTemplate)templObj).Number - templateManager.Templates.Count;
            }
            // Example: with N = 5, elements e0 and e2 on template 3 and e1 on template 1 give
            // local templates 0 and 1. The element indexes become e0 = 0, e1 = 1 and e2 = 2.
            foreach (PatternElement el in m_mainGroup)
            {
                el.Template     = el.Template - templateManager.Templates.Count;
                el.ElementIndex = el.ElementIndex - templateManager.Templates.Count;
            }
        }
        #endregion Consructors...

        #region Public: Properties
        public PatternGroup MainGroup
        {
            get { return m_mainGroup; }
            set { m_mainGroup = value;}
        }

        public ArrayList TemplateList
        {
            get { return m_templateList; }
        }
        #endregion Public: Properties

        #region Serialization...
        protected SavedItem(SerializationInfo info, StreamingContext context)
        {
            m_mainGroup = (PatternGroup)info.GetValue("m_mainGroup", typeof(PatternGroup));
            m_templateList = (ArrayList)info.GetValue("m_templateList", typeof(ArrayList));
        }        

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_mainGroup", m_mainGroup);
            info.AddValue("m_templateList", m_templateList);
        }
        #endregion Serialization...

        #region Data members
        private PatternGroup m_mainGroup;

        private ArrayList    m_templateList;
        #endregion Data members
    }
}
