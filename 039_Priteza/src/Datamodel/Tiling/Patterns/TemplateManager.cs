/*
 * Keeps the list of element templates and a counter for their ids. Add(width, height) makes a
 * black template with the next id; the counter starts at -1, so the first id is 0. Adding an
 * existing template leaves the counter unchanged. Clone copies the counter and builds each
 * template anew with new ElementTemplate(templ).
 */
using System.Collections;
using System.Drawing;

namespace Priteza.Datamodel.Tiling.Patterns
{
	public class TemplateManager
	{        
        #region Construction...
        public TemplateManager()
        {
            m_templates = new ArrayList();
        }
        #endregion Construction...

        #region Properties...
        public ArrayList Templates
        {
            get { return m_templates; }
            set { m_templates = value; }
        }
        #endregion Properties...

        #region Manipulation & Find...
        public void Add(ElementTemplate template)
        {
            m_templates.Add(template);
        }

        public void Add(float width, float height)
        {
            ElementTemplate templ = new ElementTemplate(width, height, Color.Black, ++m_lastTemplateID);
            Add(templ);
        }

        /// <summary>
        /// Returns the Number of the first template whose ToString equals str, or -1 when none
        /// does.
        /// </summary>
        public int FindTemplateByString(string str)
        {
            foreach (ElementTemplate templ in m_templates)
            {
                if (templ.ToString() == str)
                    return templ.Number;
            }
            return -1;
        }

        public TemplateManager Clone()
        {
            TemplateManager other = new TemplateManager();
            other.m_lastTemplateID = m_lastTemplateID;
            foreach (ElementTemplate templ in m_templates)
            {
                other.m_templates.Add(new ElementTemplate(templ));
            }
            return other;
        }
        #endregion Manipulation & Find...
        
        #region Data members...
        private ArrayList m_templates;

        private int m_lastTemplateID = -1;
        #endregion Data members...
    }
}
