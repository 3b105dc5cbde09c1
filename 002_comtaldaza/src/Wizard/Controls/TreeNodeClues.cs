/*
 * A tree node that collects Clue objects. The first clue added sets the node's text and its
 * "point" icon; later clues are only stored in Clues.
 */
using System.Collections;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TreeNodeClues.
	/// </summary>
	public class TreeNodeClues : TreeNode
	{
		#region Variables
		private ArrayList clues = new ArrayList();
		#endregion

		#region Properties
		public ArrayList Clues
		{
			get{return clues;}
		}
		#endregion

		public TreeNodeClues()
		{
		}
		public TreeNodeClues(Kinematics kin)
		{
			Clue clue = new Clue(kin);
			AddClue(clue);
		}
		public TreeNodeClues(Clue clue)
		{
			AddClue(clue);
		}

		public void AddClue(Clue clue)
		{
			clues.Add(clue);
			// Only the first clue labels the node, so its Description remains the node text.
			if(clues.Count==1)
			{
				SetImage("point");
				Text = clue.Description;
			}
		}

		public void SetImage(string name)
		{
			ImageIndex = Global.IconFactory.GetGeneralImageIndex(name);
			SelectedImageIndex = ImageIndex;
		}

	}
}
