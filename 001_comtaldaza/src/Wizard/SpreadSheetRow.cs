using System.Collections;
using System.Xml;
using System.Xml.XPath;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
  ///<summary>
	///A business object used for contextual display
  ///(e.g. in a DataGrid) of a SpreadSheetRow.
	///</summary>  
  public class SpreadSheetRow : BusinessObject
  {
    #region Private Fields
    
    private SpreadSheet _spreadsheet;
    private SpreadSheetCellCollection _cells = new SpreadSheetCellCollection();
    private int _row = 0;
    #endregion

    #region Properties
    ///<summary>
    ///Get a reference to the parent spreadsheet.
    ///</summary>
    public SpreadSheet SpreadSheet
    {
      get {return _spreadsheet;}
    }
    
    ///<summary>
    ///Get a reference to the cells that make up the row.
    ///</summary>
    public SpreadSheetCellCollection Cells
    {
      get {return _cells;}
    }
    
    ///<summary>
    ///Get the number of cells in a row.
    ///(Also known as the column count.)
    ///</summary>
    public int ColumnCount
    {
      get {return _cells.Count;}
    }
    
    ///<summary>
    ///Get the row number.
    ///</summary>
    public int Row
    {
      get {return _row;}
    }
    
    #endregion
    
    #region Constructor
    ///<summary>
		///SpreadSheetRow business objects always accompany a SpreadSheet object.
		///</summary>
    public SpreadSheetRow(XmlElement elem, SpreadSheet spreadsheet, int row)
    {
      // The spreadsheet and row number are set before XmlElement, because cells built from this
      // row copy its SpreadSheet and read its Row.
      InitializeSpreadSheetRow();

      _spreadsheet = spreadsheet;
      _row = row;
      this.XmlElement = elem;
    }

    private void InitializeSpreadSheetRow()
    {
      _xmlElementName = "p:row";
      _name = "Row";
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Cells refresh in list order, so a formula referring to a later cell in this row sees that
    /// cell's value from before this pass.
    /// </summary>
    public override void Refresh()
    {
      IEnumerator e = this.Cells.GetEnumerator();
      while(e.MoveNext())
        ((SpreadSheetCell) e.Current).Refresh();
    }

    protected override void LoadFromXml()
    {
      base.LoadFromXml();

      LoadCellsFromXml();
    }

    protected override void SaveToXml()
    {
      base.SaveToXml();

      SetAttribute("row",this.Row);
    }

    private void LoadCellsFromXml()
    {
      XPathNodeIterator nav = XmlProcessor.GetXPathNodeIterator(this.XmlElement, "child::p:cell");
      // Columns are numbered from 0 in document order, e.g. the third p:cell becomes column 2 with
      // default key "R{row}C2".
      int col = 0;
      while(nav.MoveNext())
      {
        XmlElement xmlcell = XmlProcessor.GetCurrentElement(nav);

        SpreadSheetCell cell = new SpreadSheetCell(xmlcell, this, col++);

        this.Cells.Add(cell);        
      }
    }

    #endregion
  }
}
