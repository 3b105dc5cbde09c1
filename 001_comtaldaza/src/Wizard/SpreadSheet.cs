/*
 * Represents a p:spreadsheet element as rows of cells. Loading reads each child p:row into a
 * SpreadSheetRow along with its zero-based position, then indexes every cell of every row by Id in
 * Cells. ColumnCount is the cell count of the widest row, so rows may differ in length.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;
using System.Collections;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for SpreadSheet.
	/// </summary>
	public class SpreadSheet : BusinessObject
	{
		/// <summary>
		/// Field initializers run before the base constructor, so this list already exists when
		/// base(elem) calls LoadFromXml.
		/// </summary>
		private SpreadSheetRowCollection _rows = new SpreadSheetRowCollection();
		public SpreadSheetRowCollection Rows
		{
			get{return _rows;}
		}

		private Hashtable _cells = new Hashtable();
		/// <summary>
		/// Hashtable of cells indexed by ID.
		/// </summary>
		public Hashtable Cells
		{
			get {return _cells;}
		}

		public int RowCount
		{
			get {return _rows.Count;}
		}

		public int ColumnCount
		{
			get 
			{
				if(RowCount == 0) return 0;
				int count = 0;
				foreach(SpreadSheetRow row in Rows)
				{
					count = Math.Max(count,row.ColumnCount);
				}
				return count;
			}
		}

		public SpreadSheet():base()
		{
			InitializeSpreadSheet();
		}

		public SpreadSheet(XmlElement elem):base(elem)
		{
			InitializeSpreadSheet();
		}

		private void InitializeSpreadSheet()
		{
			_xmlElementName = "p:spreadsheet";
			_name = "Spreadsheet";
		}

		public override void Refresh()
		{
			foreach(SpreadSheetRow row in Rows)
			{
				row.Refresh();
			}
		}

		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			// Rows must be loaded first, because InitializeCells builds its index by walking them.
			LoadRowsFromXml();
			InitializeCells();
		}
		private void LoadRowsFromXml()
		{
			XPathNodeIterator nodes = XmlProcessor.GetXPathNodeIterator(XmlElement,"child::p:row");
			int index = 0;
			while(nodes.MoveNext())
			{
				XmlElement elem = XmlProcessor.GetCurrentElement(nodes);
				SpreadSheetRow row = new SpreadSheetRow(elem,this,index++);
				Rows.Add(row);
			}
		}

		private void InitializeCells()
		{
			_cells.Clear();
			foreach(SpreadSheetRow row in Rows)
			{
				foreach(SpreadSheetCell cell in row.Cells)
				{
					// Hashtable.Add throws ArgumentException when two cells share an Id.
					_cells.Add(cell.Id,cell);
				}
			}
		}
	}
}
