/*
 * Tests MappingForm against account metadata fetched from the shared CRM server fixture, acting as
 * the user would by selecting rows, typing values and picking variables or list entries. Open
 * builds and shows the form and stores it in Form, so it must run before Control, Type or Close.
 * Close reads ResultString, a map of "|row^Type^name^value" pieces for the checked rows. The last
 * test hands that map back in to check that values and checks are restored.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MSDynamicsLinker.Tests
{
    [Collection("CRM server")]
    public class MappingFormTests
    {
        /// <summary>
        /// Shared by every test class in the "CRM server" collection; it gives the address that
        /// Open builds the MetadataService URL from.
        /// </summary>
        readonly CrmServerFixture Server;
        /// <summary>
        /// Replaced by each Open call; Control, Type and Close act on it.
        /// </summary>
        MappingForm Form;

        public MappingFormTests(CrmServerFixture Server)
        {
            this.Server = Server;
        }

        T Control<T>(string Name) where T : Control
        {
            // Searches nested controls too; taking [0] throws when no control has that name, and
            // the cast throws when the control has a different type.
            return (T)Form.Controls.Find(Name, true)[0];
        }

        /// <summary>
        /// Opens the form for the account, with the metadata that the server stand-in returns.
        /// </summary>
        EntityMetadata Open(string[] OldMap)
        {
            MetadataService Metadata = new MetadataService("http://" + Server.Address + "/mscrmservices/2006/MetadataService.asmx");
            EntityMetadata Account = Metadata.RetrieveEntityMetadata("account", EntityFlags.All);
            Form = new MappingForm();
            Form.FillWithData("account", new string[] { "header", "Total", "Customer" }, OldMap, Account);
            Form.Show();
            return Account;
        }

        int Row(EntityMetadata Entity, string Name)
        {
            // Returns -1 for an unknown name; the tests use this attribute index as the list row,
            // since the rows follow the order of Entity.Attributes.
            return Array.FindIndex(Entity.Attributes, Attr => Attr.Name == Name);
        }

        /// <summary>
        /// Selects the row and types the text into the formula box; the value is kept once the
        /// focus leaves the box.
        /// </summary>
        void Type(int Row, string Text)
        {
            Control<CheckedListBox>("FieldList").SelectedIndex = Row;
            // Focusing the box first means the move back to the list is a real focus change out of
            // the box, which is the point where the form stores the text.
            Form.ActiveControl = Control<TextBox>("Value");
            Control<TextBox>("Value").Text = Text;
            Form.ActiveControl = Control<CheckedListBox>("FieldList");
        }

        string Close()
        {
            Form.Close();
            return Form.ResultString;
        }

        [Fact]
        public void FillWithDataListsAttributesAndVariables()
        {
            EntityMetadata Account = Open(new string[] { "empty" });
            CheckedListBox Fields = Control<CheckedListBox>("FieldList");
            Assert.Equal(Account.Attributes.Length, Fields.Items.Count);
            Assert.Equal("Account Name(Type:String, Required:Required)", Fields.Items[Row(Account, "name")]);
            // The first string passed to FillWithData ("header") does not appear among the
            // variables.
            Assert.Equal(new object[] { "Total", "Customer" }, new object[] { Control<ListBox>("Vars").Items[0], Control<ListBox>("Vars").Items[1] });
            // A variable clicked before any row is selected goes nowhere.
            Control<ListBox>("Vars").SelectedIndex = 0;
            // Nothing was checked, so the result is empty.
            Assert.Equal("", Close());
        }

        [Fact]
        public void SelectingRowShowsEditorOfItsType()
        {
            EntityMetadata Account = Open(new string[] { "empty" });
            foreach (AttributeMetadata Attr in Account.Attributes)
            {
                Control<CheckedListBox>("FieldList").SelectedIndex = Row(Account, Attr.Name);
                string Type = Attr.Type.ToString();
                if (Attr is PicklistAttributeMetadata || Attr is StateAttributeMetadata || Attr is StatusAttributeMetadata)
                {
                    Assert.True(Control<ComboBox>("PickValue").Visible, Type);
                    Assert.False(Control<TextBox>("Value").Visible, Type);
                    // Reads the public Options field by reflection, because the picklist, state
                    // and status types are checked together; the combo holds one more entry than
                    // there are options.
                    Array Options = (Array)Attr.GetType().GetField("Options").GetValue(Attr);
                    Assert.Equal(Options.Length + 1, Control<ComboBox>("PickValue").Items.Count);
                }
                else if (Type != "PrimaryKey" && Type != "Lookup")
                {
                    Assert.True(Control<TextBox>("Value").Visible, Type);
                    Assert.False(Control<ComboBox>("PickValue").Visible, Type);
                    // Variables can be inserted only for String and Memo rows.
                    Assert.Equal(Type == "String" || Type == "Memo", Control<ListBox>("Vars").Enabled);
                }
            }
            Close();
        }

        [Fact]
        public void ClosingBuildsResultOfCheckedRowsAndItRestores()
        {
            EntityMetadata Account = Open(new string[] { "empty" });
            int Name = Row(Account, "name"), Memo = Row(Account, "description"), Size = Row(Account, "numberofemployees"), Industry = Row(Account, "industrycode");
            Type(Name, "Acme");
            Type(Memo, "Dear ");
            // Memo is still the selected row, so picking "Customer" appends "#Customer", turning
            // "Dear " into "Dear #Customer".
            Control<ListBox>("Vars").SelectedIndex = 1;
            Type(Size, "12");
            Control<CheckedListBox>("FieldList").SelectedIndex = Industry;
            Control<ComboBox>("PickValue").SelectedIndex = 2;
            string Result = Close();
            Assert.Equal("|" + Name + "^String^name^Acme|" + Memo + "^Memo^description^Dear #Customer|" + Size + "^Integer^numberofemployees^12|" + Industry + "^Picklist^industrycode^2", Result);

            // Handed back, the map restores the values and the checks; a piece whose name no
            // longer matches its row, or whose row is gone, warns and is dropped.
            string[] OldMap = new StringParser().DivideString(Result + "|" + Name + "^String^renamed^Old|" + Account.Attributes.Length + "^String^removed^Old");
            // Two warnings, one for each bad piece.
            Assert.Equal(2, CrmServerFixture.Answering(DialogResult.OK, () => Open(OldMap)));
            // The four valid pieces restore their checks, and the renamed piece adds none.
            Assert.Equal(4, Control<CheckedListBox>("FieldList").CheckedIndices.Count);
            Control<CheckedListBox>("FieldList").SelectedIndex = Memo;
            Assert.Equal("Dear #Customer", Control<TextBox>("Value").Text);
            Control<CheckedListBox>("FieldList").SelectedIndex = Industry;
            // Choosing the first entry unchecks the row, so its piece disappears from the result.
            Control<ComboBox>("PickValue").SelectedIndex = 0;
            Assert.Equal(Result.Replace("|" + Industry + "^Picklist^industrycode^2", ""), Close());
        }
    }
}
