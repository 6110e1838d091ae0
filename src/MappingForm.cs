/*
 * Lets the user map each attribute of one entity to a fixed value or a formula, and hands the
 * result back as a delimited string. FillWithData must run before the form is shown: it lists the
 * attributes and variables and restores an earlier mapping into Values. Selecting an attribute
 * shows either the text box or the option list, depending on its type. Every edit writes back to
 * that row's Values slot and checks or unchecks the row. Closing writes each checked row into
 * ResultString.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace MSDynamicsLinker
{
	public class MappingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox Vars;
		private System.Windows.Forms.TextBox Value;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox FieldList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.ComboBox PickValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private EntityMetadata Entity;
		/// <summary>
		/// Turns a FieldList row into an index in Entity.Attributes; as FillWithData fills it, row
		/// k maps to attribute k.
		/// </summary>
		int[] ReArray;
		/// <summary>
		/// One slot per FieldList row: formula text, or for option lists the chosen combo index as
		/// text. Null or empty means the row has no value.
		/// </summary>
		string[] Values;
		/// <summary>
		/// Null until the form closes, then rebuilt by MappingForm_Closing.
		/// </summary>
		public string ResultString
		{
			get
			{
				return Res;
			}
		}
		string Res;
		public MappingForm()
		{
			InitializeComponent();		
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Entry 0 of Variables and of OldMap is not an item; OldMap[0] equal to "empty" means
		/// there is no earlier mapping to restore.
		/// </summary>
		public void FillWithData(string EntityName, string[] Variables, string[] OldMap, EntityMetadata Entity)
		{
			StringParser sp = new StringParser();
			this.Text += EntityName;
			for (int i = 1; i < Variables.Length; i++)
				Vars.Items.Add(Variables[i]);
			this.Entity = Entity;
			ReArray = new int[Entity.Attributes.Length];
			int j = 0;
			// Rows are added in attribute order, so a row number stored in an old mapping names
			// the same attribute as long as the entity is unchanged.
			for (int i = 0; i < Entity.Attributes.Length; i++)
			{
				string fi = "";
				fi += Entity.Attributes[i].DisplayName + '(';
				fi += "Type:" + Entity.Attributes[i].Type.ToString() + ", " ;
				fi += "Required:" + Entity.Attributes[i].RequiredLevel.ToString();
				fi += ')';
				FieldList.Items.Add(fi);
				ReArray[j++] = i;
			}
			Values = new string[FieldList.Items.Count];
			if (OldMap[0] != "empty")
				for (int i = 1; i < OldMap.Length; i++)
				{
					int num;string name;string typ;string val;
					// A stored record is kept only if it parses, its row number is still in range,
					// and that row's attribute still has the stored name. Example: a record for
					// row 5 fails the range test when the entity now has 4 attributes, so the user
					// is warned and that record is dropped.
					if (sp.DivideINVString(OldMap[i], out num, out typ, out name, out val) && num < ReArray.Length && Entity.Attributes[ReArray[num]].Name == name)
					{
						// An empty stored value is kept but leaves the row unchecked.
						Values[num] = val;
						if (Values[num] != "")
							FieldList.SetItemChecked(num, true);
					}
					else
						MessageBox.Show("Some customizations was maded after last mapping, map information about " + name + " field was lost", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Vars = new System.Windows.Forms.ListBox();
			this.Value = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.FieldList = new System.Windows.Forms.CheckedListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.PickValue = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// Vars
			// 
			this.Vars.Location = new System.Drawing.Point(376, 64);
			this.Vars.Name = "Vars";
			this.Vars.Size = new System.Drawing.Size(192, 238);
			this.Vars.TabIndex = 0;
			this.Vars.SelectedIndexChanged += new System.EventHandler(this.Vars_SelectedIndexChanged);
			// 
			// Value
			// 
			this.Value.Location = new System.Drawing.Point(112, 8);
			this.Value.Name = "Value";
			this.Value.Size = new System.Drawing.Size(400, 20);
			this.Value.TabIndex = 1;
			this.Value.Text = "";
			this.Value.Visible = false;
			this.Value.Leave += new System.EventHandler(this.Value_Leave);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			this.label1.Text = "Field value formula";
			// 
			// FieldList
			// 
			this.FieldList.Location = new System.Drawing.Point(8, 64);
			this.FieldList.Name = "FieldList";
			this.FieldList.Size = new System.Drawing.Size(360, 259);
			this.FieldList.TabIndex = 3;
			this.FieldList.SelectedIndexChanged += new System.EventHandler(this.FieldList_SelectedIndexChanged);
			this.FieldList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.FieldList_ItemCheck);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.TabIndex = 4;
			this.label2.Text = "List of Fields";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(376, 40);
			this.label3.Name = "label3";
			this.label3.TabIndex = 5;
			this.label3.Text = "List of Variables";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(376, 304);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(192, 23);
			this.OK.TabIndex = 6;
			this.OK.Text = "Close";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// PickValue
			// 
			this.PickValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PickValue.Location = new System.Drawing.Point(112, 8);
			this.PickValue.Name = "PickValue";
			this.PickValue.Size = new System.Drawing.Size(456, 21);
			this.PickValue.TabIndex = 7;
			this.PickValue.Visible = false;
			this.PickValue.SelectedIndexChanged += new System.EventHandler(this.PickValue_SelectedIndexChanged);
			// 
			// MappingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(578, 334);
			this.Controls.Add(this.PickValue);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.FieldList);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Value);
			this.Controls.Add(this.Vars);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MappingForm";
			this.Text = "Field Mapping for ";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MappingForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Chooses the editor by attribute type. Boolean, Picklist, State and Status fill PickValue
		/// with a blank entry followed by each option description, so combo index k stands for
		/// option k-1. Other value types show the text box, and only Memo and String enable
		/// inserting variables. Reference and key types leave the controls as they were.
		/// </summary>
		private void FieldList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i = ReArray[FieldList.SelectedIndex];
			switch (Entity.Attributes[i].Type)
			{
				case (AttributeType.Boolean):
				{
					this.Value.Visible = false;
					this.PickValue.Visible = false;
					PicklistAttributeMetadata ListAttr = (PicklistAttributeMetadata)Entity.Attributes[i];
					PickValue.Items.Clear();
					PickValue.Items.Add("");
					for (int j = 0; j < ListAttr.Options.Length; j++)
						PickValue.Items.Add(ListAttr.Options[j].Description);
					Value.Visible = false;
					PickValue.Visible = true;	
					Vars.Enabled = false;
					// Stored values are combo indexes: "2" reselects the second option, since
					// index 0 is the blank entry.
					if (Values[FieldList.SelectedIndex] != "")
						PickValue.SelectedIndex = Convert.ToInt32(Values[FieldList.SelectedIndex]);
				}
				break;
				case (AttributeType.DateTime):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = false;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Decimal):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = false;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Float):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = false;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Integer):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = false;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Memo):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = true;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Money):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = false;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
				case (AttributeType.Picklist):
				{
					this.Value.Visible = false;
					this.PickValue.Visible = false;
					PicklistAttributeMetadata ListAttr = (PicklistAttributeMetadata)Entity.Attributes[i];
					PickValue.Items.Clear();
					PickValue.Items.Add("");
					for (int j = 0; j < ListAttr.Options.Length; j++)
						PickValue.Items.Add(ListAttr.Options[j].Description);
					if (Values[FieldList.SelectedIndex] != "")
						PickValue.SelectedIndex = Convert.ToInt32(Values[FieldList.SelectedIndex]);
					Value.Visible = false;
					PickValue.Visible = true;	
					Vars.Enabled = false;
				}
				break;
				case (AttributeType.State):
				{
					this.Value.Visible = false;
					this.PickValue.Visible = false;
					StateAttributeMetadata StateAttr = (StateAttributeMetadata)Entity.Attributes[i];
					PickValue.Items.Clear();
					PickValue.Items.Add("");
					for (int j = 0; j < StateAttr.Options.Length; j++)
						PickValue.Items.Add(StateAttr.Options[j].Description);
					if (Values[FieldList.SelectedIndex] != "")
						PickValue.SelectedIndex = Convert.ToInt32(Values[FieldList.SelectedIndex]);
					Value.Visible = false;
					PickValue.Visible = true;	
					Vars.Enabled = false;
				}
				break;
				case (AttributeType.Status):
				{
					this.Value.Visible = false;
					this.PickValue.Visible = false;
					StatusAttributeMetadata StatusAttr = (StatusAttributeMetadata)Entity.Attributes[i];
					PickValue.Items.Clear();
					PickValue.Items.Add("");
					for (int j = 0; j < StatusAttr.Options.Length; j++)
						PickValue.Items.Add(StatusAttr.Options[j].Description);
					if (Values[FieldList.SelectedIndex] != "")
						PickValue.SelectedIndex = Convert.ToInt32(Values[FieldList.SelectedIndex]);
					Value.Visible = false;
					PickValue.Visible = true;	
					Vars.Enabled = false;
				}
				break;
				case (AttributeType.Customer):
				case (AttributeType.Internal):
				case (AttributeType.Lookup):
				case (AttributeType.Owner):
				case (AttributeType.PartyList):
				case (AttributeType.PrimaryKey):
					break;
				case (AttributeType.String):
					Value.Visible = true;
					PickValue.Visible = false;
					Vars.Enabled = true;
					Value.Text = Values[FieldList.SelectedIndex];
					break;
			}
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs however the form is closed and rebuilds Res from scratch. Example: with rows 0 and
		/// 3 checked, Res becomes |0^Type^Name^Value|3^Type^Name^Value, with ^ between the parts
		/// and | before each record, the order in which FillWithData takes the parts back.
		/// </summary>
		private void MappingForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Res = "";
			for (int i = 0; i < FieldList.Items.Count; i++)
			{
				AttributeMetadata am = Entity.Attributes[ReArray[i]];
				if (FieldList.GetItemChecked(i))
					Res += "|" + Convert.ToString(i) + "^" + am.Type.ToString() + "^" + am.Name +	"^" + Values[i];
			}
		}

		private void FieldList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
	
		}

		/// <summary>
		/// Index 0 clears the slot and unchecks the row. Any other index is stored as text and
		/// checks the row, so picking the third option, at index 3, stores "3".
		/// </summary>
		private void PickValue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (PickValue.SelectedIndex == 0)
				Values[FieldList.SelectedIndex] = "";
			else
				Values[FieldList.SelectedIndex] = PickValue.SelectedIndex.ToString();
			if (PickValue.SelectedIndex != 0)
				FieldList.SetItemChecked(FieldList.SelectedIndex, true);
			else
				FieldList.SetItemChecked(FieldList.SelectedIndex, false);
		}

		/// <summary>
		/// Typed text is stored only when focus leaves the box; an empty box unchecks the row.
		/// </summary>
		private void Value_Leave(object sender, System.EventArgs e)
		{
			Values[FieldList.SelectedIndex] = Value.Text;
			FieldList.SetItemChecked(FieldList.SelectedIndex, Value.Text != "");
		}

		/// <summary>
		/// Appends a reference to the chosen variable, so "A" plus variable X gives "A#X", then
		/// stores the text and checks the row at once. Does nothing when no row is selected.
		/// </summary>
		private void Vars_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (FieldList.SelectedIndex < 0)
				return;
			Value.Text += "#" + Vars.SelectedItem;
			Values[FieldList.SelectedIndex] = Value.Text;
			FieldList.SetItemChecked(FieldList.SelectedIndex, true);
		}
	}
}
