/*
 * Holds the width, height, border and source of an embedded frame, and Content formats them into
 * an iframe tag.
 */
using System;

namespace Priteza.MiroTo.VideoServices
{
	class YoutubePlayerItem
	{
		private string m_width;
		private string m_height;
		private int m_frameBorder;
		private string m_source;
		
		public string Width
		{
			get { return m_width; }
            set { m_width = value; }
		}
		
		public string Height
		{
			get { return m_height; }
            set { m_height = value; }
		}
		
		public int FrameBorder
		{
			get { return m_frameBorder; }
            set { m_frameBorder = value; }
		}
		
		public string Source
		{
			get { return m_source; }
            set { m_source = value; }
		}
		
		public string Content
		{
			// For example, 640, 360, a URL and 0 give width='640' height='360' src='URL'
			// frameborder='0'. A null string formats as an empty value.
			get { return String.Format("<iframe width='{0}' height='{1}' src='{2}' frameborder='{3}'></iframe>", Width, Height, Source, FrameBorder); }
		}
	}
}
