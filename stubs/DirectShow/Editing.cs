// Stand-in for DirectShow Editing Services as the program calls it from 002_comtaldaza/src/Common/TimeLine.cs:
// the DexterLib timeline classes (qedit.dll), QuartzTypeLib (quartz.dll: filter graph manager and its interfaces)
// and DshowForVBLib (file sink). Plain: the calls succeed, the timeline's length is read from its XTL file,
// and playing and exporting show nothing and write nothing.
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace DexterLib
{
	public enum TIMELINE_MAJOR_TYPE { TIMELINE_MAJOR_TYPE_TRACK = 4 }

	public interface IAMTimelineObj
	{
	}

	public interface IAMTimelineGroup
	{
		void SetPreviewMode(int previewMode);
		void SetRecompFormatFromSource(AMTimelineSrc source);
	}

	public interface IAMTimelineComp
	{
		void GetRecursiveLayerOfType(out IAMTimelineObj obj, int whichLayer, TIMELINE_MAJOR_TYPE type);
	}

	public interface IAMTimelineTrack
	{
		void GetNextSrc(out IAMTimelineObj source, ref long inOut);
	}

	public class AMTimelineSrc : IAMTimelineObj
	{
	}

	public interface IGraphBuilder
	{
	}

	public interface IPin
	{
	}

	/// <summary>
	/// A timeline. It holds no groups; Duration is the latest stop time (seconds) of the XTL file read into it.
	/// </summary>
	public class AMTimelineClass
	{
		internal double Duration;

		public void ClearAllGroups()
		{
			Duration = 0;
		}

		public void ValidateSourceNames(int validateFlags, object override_, int notifyEventHandle)
		{
		}

		public void GetGroup(out IAMTimelineObj group, int whichGroup)
		{
			group = null;
		}

		public void GetCountOfType(int group, ref int value, ref int valueWithComps, TIMELINE_MAJOR_TYPE majorType)
		{
			value = 0;
			valueWithComps = 0;
		}

		public void GetGroupCount(ref int count)
		{
			count = 0;
		}
	}

	/// <summary>
	/// Reads an XTL file into a timeline: the file must be XML; its latest "stop" attribute gives the length.
	/// </summary>
	public class Xml2DexClass
	{
		public void ReadXMLFile(object timeline, string xmlName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlName);
			AMTimelineClass amTimeline = (AMTimelineClass)timeline;
			foreach (XmlAttribute stop in doc.SelectNodes("//@stop"))
			{
				double seconds;
				if (double.TryParse(stop.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					amTimeline.Duration = Math.Max(amTimeline.Duration, seconds);
			}
		}
	}

	/// <summary>
	/// Builds a filter graph for a timeline; the graph has no group output pins.
	/// </summary>
	public class SmartRenderEngineClass
	{
		private QuartzTypeLib.FilgraphManager _graph;

		public void SetTimelineObject(AMTimelineClass timeline)
		{
			_graph = new QuartzTypeLib.FilgraphManager();
			_graph.Duration = timeline.Duration;
		}

		public void ConnectFrontEnd()
		{
		}

		public void RenderOutputPins()
		{
		}

		public void GetFilterGraph(out IGraphBuilder graph)
		{
			graph = _graph;
		}

		public void GetGroupOutputPin(int group, out IPin pin)
		{
			pin = null;
		}

		public void ScrapIt()
		{
			_graph = null;
		}
	}
}

namespace QuartzTypeLib
{
	public interface IMediaControl
	{
		void Run();
		void Pause();
		void Stop();
		void StopWhenReady();
	}

	public interface IMediaEventEx
	{
		void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout);
		void FreeEventParams(int lEventCode, int lParam1, int lParam2);
		void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData);
		void WaitForCompletion(int msTimeout, out int pEvCode);
	}

	public interface IMediaPosition
	{
		double Duration { get; }
		double CurrentPosition { get; set; }
	}

	public interface IVideoWindow
	{
		void SetWindowPosition(int left, int top, int width, int height);
		int Owner { get; set; }
		int WindowStyle { get; set; }
	}

	public interface IRegFilterInfo
	{
		string Name { get; }
		void Filter(out object ppUnk);
	}

	public interface IFilterInfo
	{
		object Filter { get; }
		object Pins { get; }
	}

	public interface IPinInfo
	{
		void Render();
		object Pin { get; }
	}

	/// <summary>
	/// A filter graph that shows nothing: running completes at once. The registered filters are a file writer
	/// and an AVI mux; the graph itself holds no filters.
	/// </summary>
	public class FilgraphManager : DexterLib.IGraphBuilder, IMediaControl, IMediaEventEx, IMediaPosition, IVideoWindow
	{
		private const int EC_COMPLETE = 1;
		internal double Duration;
		private double _currentPosition;

		public object RegFilterCollection = new IRegFilterInfo[] { new RegFilterInfo("File writer"), new RegFilterInfo("AVI Mux") };
		public object FilterCollection = new IFilterInfo[0];

		public void Run()
		{
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}

		public void StopWhenReady()
		{
		}

		/// <summary>
		/// No event is ever pending: gives event code 0.
		/// </summary>
		public void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout)
		{
			lEventCode = lParam1 = lParam2 = 0;
		}

		public void FreeEventParams(int lEventCode, int lParam1, int lParam2)
		{
		}

		public void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData)
		{
		}

		public void WaitForCompletion(int msTimeout, out int pEvCode)
		{
			pEvCode = EC_COMPLETE;
		}

		double IMediaPosition.Duration
		{
			get { return Duration; }
		}

		public double CurrentPosition
		{
			get { return _currentPosition; }
			set { _currentPosition = value; }
		}

		public void SetWindowPosition(int left, int top, int width, int height)
		{
		}

		public int Owner { get; set; }

		public int WindowStyle { get; set; }
	}

	internal class RegFilterInfo : IRegFilterInfo
	{
		private string _name;

		public RegFilterInfo(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public void Filter(out object ppUnk)
		{
			ppUnk = new FilterInfo();
		}
	}

	internal class FilterInfo : IFilterInfo
	{
		private object _filter = new FileSinkFilter();

		public object Filter
		{
			get { return _filter; }
		}

		public object Pins
		{
			get { return new IPinInfo[0]; }
		}
	}

	internal class FileSinkFilter : DshowForVBLib.IFileSinkFilterForVB
	{
		public void SetFileName(string pszFileName, object pmt)
		{
		}
	}
}

namespace DshowForVBLib
{
	public interface IFileSinkFilterForVB
	{
		void SetFileName(string pszFileName, object pmt);
	}
}
