using System;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Reflection;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
  /// <summary>
  /// A cell of a SpreadSheetRow. It holds a loaded or computed value and an optional formula
  /// expression that Refresh expands, resolves and evaluates into the value.
  /// </summary>
  public class SpreadSheetCell : BusinessObject
  {
    #region Private Fields  
    
    private ExpressionEvaluator _expressionEvaluator = new ExpressionEvaluator();

		private object _value = null;
    private string _expression = "";
		/// <summary>
		/// Intermediate forms of the expression from the last Refresh: ranges expanded, then
		/// references replaced by values.
		/// </summary>
		private string _expandedExpression;
		private string _resolvedExpression;
    private bool _readonly = false;

    private SpreadSheet _spreadsheet;
    private SpreadSheetRow _spreadsheetrow;
    private int _col = 0;
    private string _type;
    #endregion

    #region Properties

    ///<summary>
    ///A reference to the parent spreadsheet.
    ///</summary>
    public SpreadSheet SpreadSheet
    {
      get {return _spreadsheet;}
    }
    
    public SpreadSheetRow SpreadSheetRow
    {
      get {return _spreadsheetrow;}
    }
    
    public string Type
    {
      get {return _type;}
      set
      {
        if(_type == value)
          return;
        _type = value;
        this.SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
      }
    }
    
    public object Value
    {
      get {return _value;}
      set
      {
        // This compares object references, so a boxed value equal to the current one still counts
        // as a change.
        if(_value == value)
          return;
        _value = value;
        this.SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
      }
    }

    public string Expression
    {
      get {return _expression;}
      set
      {
        if(_expression == value)
          return;

        _expression = value;
        this.SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
      }
    }

    public bool ReadOnly
    {
      get {return _readonly;}
      set 
			{ 
				if(_readonly == value)
					return;
				
				_readonly = value; 
        this.SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
    }

    ///<summary>
    ///Row address of this cell.
    ///</summary>
    public int Row
    {
      get {return _spreadsheetrow.Row;}
    }

    ///<summary>
    ///Column address of this cell.
    ///</summary>
    public int Column
    {
      get {return _col;}
    }
    
    #endregion

    #region Constructors

    ///<summary>
    ///All cells have to be part of a row (SpreadSheetRow)
    ///</summary>
    public SpreadSheetCell(XmlElement elem, SpreadSheetRow spreadsheetrow, int col)
    {
      InitializeSpreadSheetCell();

      // The row and column are set before XmlElement so that anything reading Row or Column
      // afterwards, such as the generated key, sees them. The row must not be null.
      _spreadsheetrow = spreadsheetrow;
      _spreadsheet = spreadsheetrow.SpreadSheet;
      _col = col;
      this.XmlElement = elem;
    }

    private void InitializeSpreadSheetCell()
    {
      _xmlElementName = "p:cell";
      _name = "Cell";
    }
    
    #endregion

    #region Private Methods

    protected override void LoadFromXml()
    {
      base.LoadFromXml ();

      // Fields are assigned directly, bypassing the setters, so no per-property notification
      // fires; one "All" notification is raised at the end instead.
      _value = GetAttribute("value");
      _type = GetAttribute("type");
      _expression = GetAttribute("expression");
      _readonly = Parser.ToBoolean(GetAttribute("readonly"));

      // With no id the key becomes the cell address, e.g. row 2, column 3 gives "R2C3", the same
      // form that expressions use for references.
      if(this._id.Equals(String.Empty))
        this._id = GenerateUniqueKey();
      
      this.PropertyChanged(this, new PropertyChangedEventArgs("All"));
    }

		protected override void SaveToXml()
		{
			base.SaveToXml();

      // The row and column are written but never read back on load; the column comes from the
      // element's order within the row.
      SetAttribute("row", this.Row);
      SetAttribute("col", this.Column);
      SetAttribute("value", this.Value);
      SetAttribute("type", this.Type);
      SetAttribute("expression", this.Expression);
      SetAttribute("readonly", this.ReadOnly);
		}

    private string GenerateUniqueKey()
    {
      return String.Format("R{0}C{1}",this.Row,this.Column);
    }

    #endregion

		#region Methods

    protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.OnPropertyChanged (sender, e);
    }

    ///<summary>
    ///Refresh the cell value by evaluationg the expression.
    ///</summary>
    public override void Refresh()
    {
      // Cells without an expression keep their loaded value. Ranges must be expanded before
      // references are resolved, or "R1C1:R2C2" would become "5:7" and the range would be lost.
      if(this.Expression != String.Empty)
      {
        // First expand any ranges into lists of cell addresses
        // e.g. R1C1:R2C2 --> R1C1,R1C2,R2C1,R2C2
        _expandedExpression = ExpandRanges(this.Expression);
          
        // Now resolve references into actual cell values
        // e.g. R1C1 --> [cell value]
        _resolvedExpression = ResolveReferences(_expandedExpression);
        
        // Now finally evaluate the expression
        _value = EvaluateExpression(_resolvedExpression);
      }
    }

    ///<summary>
    ///Expands ranges into lists of cell addresses
    ///Ranges are in the form R1C1:R2C2
    ///</summary>
    private string ExpandRanges(string s)
    {
      if(s.Equals(String.Empty)) return s;
      
      string retvalue = s;
      // Only numeric ranges, in either letter case, are recognised.
      string expr = "R[0-9]+C[0-9]+:R[0-9]+C[0-9]+";
      Regex r = new Regex(expr,RegexOptions.IgnoreCase);
      // Replace rewrites every occurrence of the range text, so a repeated range is expanded on
      // its first match.
      for(Match m = r.Match(s); m.Success; m = m.NextMatch())
        retvalue = retvalue.Replace(m.Value,ExpandRangeR1C1R2C2(m.Value));
        
      return retvalue;
    }
    
    ///<summary>
    ///Expands a range into a list of cell addresses
    ///Ranges are in the form R1C1:R2C2
    ///</summary>
    private string ExpandRangeR1C1R2C2(string s)
    {
      string start = "";
      string stop = "";
      
      string expr = "R[0-9]+C[0-9]+";
      Regex r = new Regex(expr,RegexOptions.IgnoreCase);
      
      // Find the starting point
      Match m = r.Match(s);
      if(!m.Success) return s;
      start = m.Value;
      
      // Find the stopping point
      m = m.NextMatch();
      if(!m.Success) return s;
      stop = m.Value;
      
      // Now we have the start and stops, start building the list...
      int startRow = GetRowFromR1C1(start);
      int stopRow = GetRowFromR1C1(stop);
      int startCol = GetColumnFromR1C1(start);
      int stopCol = GetColumnFromR1C1(stop);
  
      string retvalue = "";
      // The list is built row by row, e.g. R2C3:R3C4 gives R2C3,R2C4,R3C3,R3C4. A start past the
      // stop, such as R3C1:R1C1, yields an empty string.
      for(int i = startRow; i <= stopRow; i++)
      {
        for(int j = startCol; j <= stopCol; j++)
        {
          if(!retvalue.Equals(String.Empty))
            retvalue += ",";
          retvalue += String.Format("R{0}C{1}",i,j);
        }
      }
      
      return retvalue;
    }
    
    ///<summary>
    ///Get the row number from the R1C1 notation.
    ///E.g. R1C1 returns 1, R25C3 returns 25
    ///</summary>
    private int GetRowFromR1C1(string s)
    {
      string expr = "R[0-9]+";
      Regex r = new Regex(expr,RegexOptions.IgnoreCase);
      
      Match m = r.Match(s);
      // This falls back to this cell's own row; callers here pass only text that already matched R
      // and digits.
      if(!m.Success) return this.Row;
      else
      {        
        // The leading letter is dropped, e.g. "R25" gives "25".
        string n = m.Value.Substring(1,m.Value.Length - 1);
        return Parser.ToInt32(n);
      }      
    }
    
    ///<summary>
    ///Get the column number from the R1C1 notation.
    ///E.g. R1C1 returns 1, R25C3 returns 3
    ///</summary>  
    private int GetColumnFromR1C1(string s)
    {
      string expr = "C[0-9]+";
      Regex r = new Regex(expr,RegexOptions.IgnoreCase);
      
      Match m = r.Match(s);
      if(!m.Success) return this.Column;
      else
      {        
        string n = m.Value.Substring(1,m.Value.Length - 1);
        return Parser.ToInt32(n);
      }      
    }

    ///<summary>
    ///Resolve the cell references with the cell values.
    ///Each word of the expression that names a cell of the
    ///spreadsheet is replaced by the value of that cell.
    ///</summary>
    private string ResolveReferences(string s)
    {
      if(s.Equals(String.Empty)) return s;
      
      // Inside brackets '|' is literal, so tokens are runs of letters, digits, dots and '|'.
      // Numbers such as "3.5" pass through unless a cell has that name.
      string expr = @"([a-z|A-Z|0-9|.])+";
      Regex r = new Regex(expr);
      return r.Replace(s, new MatchEvaluator(ResolveReference));
    }

    ///<summary>
    ///Returns the value of the cell named by the match,
    ///or the match itself if it names no cell.
    ///</summary>
    private string ResolveReference(Match m)
    {
      string name = m.Value;
      // A referenced cell's stored Value is used without refreshing it, so the result depends on
      // the order in which cells are refreshed.
      if(this.SpreadSheet.Cells.Contains(name))
      {
        SpreadSheetCell ssc = (SpreadSheetCell) this.SpreadSheet.Cells[name];
        string val = ssc.Value.ToString();
        // If the referenced cell's value is empty, the name itself is left in the expression.
        if(!val.Equals(""))
          return val;
      }
      return m.Value;
    }

    ///<summary>
    ///Evaluate the expression and return the value.
    ///</summary>
    private object EvaluateExpression(string s)
		{
			// An empty resolved expression, e.g. from a reversed range, makes the empty string the
			// cell's value.
			if(s.Equals(String.Empty)) return s;

			_expressionEvaluator.Expression = s;
			// A mistake in the formula becomes the cell's text, e.g. "Unknown term ''...".
			try
			{
				return _expressionEvaluator.Evaluate();
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

    public override string ToString()
    {
      // A formula is shown in preference to its computed value.
      if(this.Expression.Equals(String.Empty))
        return this.Value.ToString();
      else
        return this.Expression;
    }
    #endregion
  }
}
