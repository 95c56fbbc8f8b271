/*
 * Tests the master tables against a freshly initialised database: customers, products, categories,
 * units, member types, member prices and the company. One shared cycle drives each table through
 * insert, update, load and delete, checking both the stored rows and the dialog text. Further
 * tests check how the next ID is chosen, reads that add names, copying the company into Prog, and
 * filling combo boxes. Objects are filled property by property and saved with InsertAndUpdate,
 * which inserts the first time a key is saved and updates after that. The seeded sample rows fix
 * the expected counts and IDs, such as 28 products, three member prices and one company.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PelmeLio.Core;
using Xunit;

namespace PelmeLio.Tests
{
    /// <summary>Customers, products, categories, units, member prices, member types and the company.</summary>
    [Collection("ui")]
    public class MasterDataTests
    {
        [Fact]
        public void EachMasterTableInsertsThenUpdatesByItsKeyLoadsAndDeletes()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            // Text left unset is stored as NULL.
            var customer = new TB_Customer { Customer_ID = "C9" };
            // Each cycle uses a key that is not in the sample data, so the first save must be an
            // insert.
            Cycle("TB_Customer", "Customer_ID = 'C9'", "Customer_Name",
                n => { customer.Customer_Name = n; return customer.InsertAndUpdate(c); }, () => customer.DELETE(c), () => customer.LoadData(c));
            // A product carries its unit, category and standard buying price along with its key.
            var product = new TB_Product { Pro_ID = "P100", Unit_Name = "กก.", Category_ID = "001", Category_Name = "ทองแดง", Price_Buy_std = 12.5m };
            Cycle("TB_Product", "Pro_ID = 'P100'", "Pro_Name",
                n => { product.Pro_Name = n; return product.InsertAndUpdate(c); }, () => product.DELETE(c), () => product.LoadData(c));
            var category = new TB_Categories { Category_ID = "010" };
            Cycle("TB_Categories", "Category_ID = '010'", "Category_Name",
                n => { category.Category_Name = n; return category.InsertAndUpdate(c); }, () => category.DELETE(c), () => category.LoadData(c));
            var unit = new TB_Unit { Unit_ID = "7" };
            // Unit_ID is compared without quotes because the unit ID column holds numbers, as the
            // later insert of 10 also shows.
            Cycle("TB_Unit", "Unit_ID = 7", "Unit_Name",
                n => { unit.Unit_Name = n; return unit.InsertAndUpdate(c); }, () => unit.DELETE(c), () => unit.LoadData(c));
            var type = new TB_Member_Type { Type_ID = "9" };
            Cycle("TB_Member_Type", "Type_ID = '9'", "Type_Name",
                n => { type.Type_Name = n; return type.InsertAndUpdate(c); }, () => type.DELETE(c), () => type.LoadData(c));
            var company = new TB_Company { Company_ID = "C9" };
            Cycle("TB_Company", "Company_ID = 'C9'", "Company_Name",
                n => { company.Company_Name = n; return company.InsertAndUpdate(c); }, () => company.DELETE(c), () => company.LoadData(c));
            // A member price is keyed by customer and product together: 001 already has a price for 2.
            var member = new TB_Member { Customer_ID = "001", Pro_ID = "3", Price_Buy = 40m, Price_Sale = 45m };
            // Customer 001 has no price for product 3 yet, so the cycle inserts a new pair.
            Cycle("TB_Member", "Customer_ID = '001' AND Pro_ID = '3'", "Member_Desc",
                n => { member.Member_Desc = n; return member.InsertAndUpdate(c); }, () => member.DELETE(c), () => member.LoadData(c));
            // After the delete, only the three sample member prices remain.
            Assert.Equal(3, TestDb.Count("SELECT COUNT(*) FROM TB_Member"));
        }

        /// <summary>Saves twice under one key (an insert, then an update), finds the update in the
        /// loaded list, then deletes twice (the second finds nothing and says nothing).</summary>
        private static void Cycle(string table, string key, string column, Func<string, bool> save, Func<bool> delete, Func<DataTable> load)
        {
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    // The first save inserts and the second updates the same key, and both return
                    // true.
                    Assert.True(save("first"));
                    Assert.True(save("second"));
                    // Exactly one row holds the key with the updated text, so the update replaced
                    // the inserted values instead of adding a row.
                    Assert.Equal(1, TestDb.Count($"SELECT COUNT(*) FROM {table} WHERE {key} AND {column} = 'second'"));
                    Assert.Contains(load().Rows.Cast<DataRow>(), r => "second".Equals(r[column]));
                    Assert.True(delete());
                    Assert.False(delete());
                    // Nothing remains under the key after the delete.
                    Assert.Equal(0, TestDb.Count($"SELECT COUNT(*) FROM {table} WHERE {key}"));
                    // Three dialogs appear, each captioned with the action and then the table, in
                    // the order save, update, delete.
                    Assert.Equal($"SAVE {table}|บันทึกข้อมูลเรียบร้อย...\nUPDATE {table}|แก้ไขข้อมูลเรียบร้อย...\nDELETE {table}|ลบข้อมูลเรียบร้อย...",
                        dialogs.Messages);
                }
            });
        }

        [Fact]
        public void NextIDsFollowTheLargestStoredIDAndAProductIsLookedUpByItsIDAlone()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    var product = new TB_Product();
                    var category = new TB_Categories();
                    // Next IDs from the sample data: products run to 28, giving 29. Category IDs
                    // are three-digit text, giving 010 after 009. Units give 3 and member types
                    // give 6.
                    Assert.Equal("29", product.AutoID());
                    Assert.Equal("010", category.AutoID());
                    Assert.Equal("3", new TB_Unit().AutoID());
                    Assert.Equal("6", new TB_Member_Type().AutoID());
                    using (var db = new db_local(c))
                    {
                        // As numbers, 100 is the largest product ID, 10 the largest unit and member
                        // type ID and 1000 the largest category ID.
                        db.ExcuteNonQuery("INSERT INTO TB_Product (Pro_ID, Pro_Name) VALUES ('100', 'Brass')");
                        db.ExcuteNonQuery("INSERT INTO TB_Unit (Unit_ID, Unit_Name) VALUES (10, 'lb')");
                        db.ExcuteNonQuery("INSERT INTO TB_Member_Type (Type_ID, Type_Name) VALUES ('10', 'Scrap dealer')");
                        db.ExcuteNonQuery("INSERT INTO TB_Categories (Category_ID, Category_Name) VALUES ('999', 'Tin'), ('1000', 'Zinc')");
                    }
                    // IDs are compared as numbers. As text, 28 would beat 100 and 999 would beat
                    // 1000, yet the next IDs are 101 and 1001, and the category ID grows past
                    // three digits.
                    Assert.Equal("101", product.AutoID());
                    Assert.Equal("11", new TB_Unit().AutoID());
                    Assert.Equal("11", new TB_Member_Type().AutoID());
                    Assert.Equal("1001", category.AutoID());
                    using (var db = new db_local(c))
                        db.ExcuteNonQuery("DELETE FROM TB_Categories");
                    // With no categories left, the category sequence restarts at 001.
                    Assert.Equal("001", category.AutoID());

                    // The product with ID 100 is found on its own by its ID.
                    Assert.Equal("Brass", ((DataRow)Assert.Single(product.LoadDataByID(c, "100").Rows))["Pro_Name"]);
                    // An ID containing quotes and an OR clause returns no rows rather than every
                    // product.
                    Assert.Empty(product.LoadDataByID(c, "1' OR '1'='1").Rows);
                    Assert.Equal("", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void MemberPricesAreReadWithNamesAndTheCompanyIsCopiedIntoTheProgram()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    // LoadDataView returns the member prices with the customer and product names
                    // added, here in customer-then-product order.
                    DataTable view = new TB_Member().LoadDataView(c);
                    Assert.Equal(new[] { "001/2", "002/2", "002/3" }, view.Rows.Cast<DataRow>().Select(r => r["Customer_ID"] + "/" + r["Pro_ID"]));
                    Assert.Equal("นาย ลูกค้า ทดสอบระบบ", view.Rows[0]["Customer_Name"]);
                    Assert.Equal("ทองแดงใหญ่", view.Rows[0]["Pro_Name"]);

                    // A price for a customer who is not on file keeps its row, without a name.
                    var member = new TB_Member { Customer_ID = "009", Pro_ID = "3", Member_Type = "", Member_Desc = "" };
                    // Empty Member_Type and Member_Desc still save.
                    Assert.True(member.InsertAndUpdate(c));
                    // With Customer_ID 001 and Pro_ID still 3, the detail holds 001/2, 002/3 and
                    // 009/3 but not 002/2. The rows are sorted because their order is not checked.
                    member.Customer_ID = "001";
                    DataTable detail = member.LoadMemberDetail(c);
                    Assert.Equal(new[] { "001/2", "002/3", "009/3" },
                        detail.Rows.Cast<DataRow>().Select(r => r["Customer_ID"] + "/" + r["Pro_ID"]).OrderBy(s => s));
                    Assert.Equal(DBNull.Value, detail.Rows.Cast<DataRow>().Single(r => "009".Equals(r["Customer_ID"]))["Customer_Name"]);

                    Prog.Set("Company_Name", "");
                    var company = new TB_Company();
                    // LoadCompanyNoID needs no ID and copies the sample company's name into Prog.
                    company.LoadCompanyNoID(c);
                    Assert.Equal("บ.ทดสอบระบบ จำกัด", Prog.Get<string>("Company_Name"));
                    company = new TB_Company { Company_ID = "2", Company_Name = "Second Shop", Company_Add = "Rayong", Company_Tel = "038", Company_Fax = "", Company_Desc = "" };
                    Assert.True(company.InsertAndUpdate(c));
                    // LoadCompany copies the ID, name, address and phone of the given company into
                    // the Prog settings of the same names.
                    company.LoadCompany(c, "2");
                    Assert.Equal("2|Second Shop|Rayong|038", string.Join("|", new[] { "Company_ID", "Company_Name", "Company_Add", "Company_Tel" }.Select(Prog.Get<string>)));
                    // An ID that is not on file leaves the program's company as it was.
                    company.LoadCompany(c, "9");
                    Assert.Equal("Second Shop", Prog.Get<string>("Company_Name"));
                    // Loading a company shows no dialog; only the two saves do.
                    Assert.Equal("SAVE TB_Member|บันทึกข้อมูลเรียบร้อย...\nSAVE TB_Company|บันทึกข้อมูลเรียบร้อย...", dialogs.Messages);
                }
            });
        }

        [Fact]
        public void CombosListOneColumnOnceAndOpenAsTheirCallersExpect()
        {
            TestDb.CreateInitialized();
            string c = TestDb.Connection;
            // A third customer is added so that the customer box lists the two sample names and
            // this one.
            using (var db = new db_local(c))
                db.ExcuteNonQuery("INSERT INTO TB_Customer (Customer_ID, Customer_Name) VALUES ('004', 'ร้าน CJ')");
            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                using (var form = new Form())
                {
                    // The six boxes sit on a shown form, because the binding behind SelectedValue
                    // needs the BindingContext the form supplies.
                    ComboBox[] boxes = Enumerable.Range(0, 6).Select(i => new ComboBox()).ToArray();
                    form.Controls.AddRange(boxes);
                    form.Show();
                    new TB_Customer().AddDataToCombobox(c, boxes[0], "Customer_Name");
                    new TB_Categories().AddDataToCombobox(c, boxes[1], "Category_Name");
                    // Only this box binds Category_ID as its value; the other boxes bind just the
                    // listed name.
                    new TB_Categories().AddDataToCombobox(c, boxes[2], "Category_Name", "Category_ID");
                    new TB_Unit().AddDataToCombobox(c, boxes[3], "Unit_Name");
                    new TB_Member_Type().AddDataToCombobox(c, boxes[4], "Type_Name");
                    Assert.Equal("", dialogs.Messages);

                    // The customer box lists the three names and opens with no text.
                    Assert.Equal(new[] { "นาย ลูกค้า ทดสอบระบบ", "ร้าน CJ", "ร้านส้มตำ" }, boxes[0].Items.Cast<DataRowView>().Select(r => r[0]));
                    Assert.Equal("", boxes[0].Text);
                    Assert.Equal(9, boxes[1].Items.Count);
                    // Each category item row holds only the one listed column.
                    Assert.Single(boxes[1].Items.Cast<DataRowView>().First().Row.ItemArray);
                    // Choosing an item by its display text yields that category's ID as the
                    // selected value.
                    boxes[2].SelectedIndex = boxes[2].FindStringExact("อลูมิเนียม");
                    Assert.Equal("002", boxes[2].SelectedValue);
                    // The unit and member-type boxes open with a value selected, and that value is
                    // the name itself because no value column was given.
                    Assert.Equal("กก.", boxes[3].SelectedValue);
                    Assert.Equal(5, boxes[4].Items.Count);
                    Assert.Equal("ร้านค้า-บริษัทคู่ค้า", boxes[4].SelectedValue);

                    // A column the table does not have brings a dialog naming the class and
                    // method, and it leaves the box unbound.
                    new TB_Customer().AddDataToCombobox(c, boxes[5], "Customer_Nick");
                    Assert.StartsWith("TB_Customer : AddDataToCombobox|", dialogs.Messages);
                    Assert.Null(boxes[5].DataSource);
                }
            });
        }
    }
}
