using System;
using System.Data;
using System.Linq;
using NUnit.Framework;
using RalroRex;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// xTransport: identity, the property bag, hashing, DataTable conversion; TypesFactory.
    /// </summary>
    [TestFixture]
    public class TransportTests
    {
        [Test]
        public void NewObject_HasIdentityAndLogicalNames()
        {
            var a = new TestCube { Name = "Sales" };
            var b = new TestCube();

            Assert.That(a.ID, Is.Not.EqualTo(Guid.Empty).And.Not.EqualTo(b.ID));
            Assert.That(a.LogicalName, Is.EqualTo(typeof(TestCube).FullName));
            Assert.That(a.BaseLogicalName, Is.EqualTo("RalroRex.xObject"));
            Assert.That(new TestCubeDimension().BaseLogicalName, Is.EqualTo("RalroRex.xRelationship"));
            Assert.That(new TestModel().BaseLogicalName, Is.EqualTo("RalroRex.xContext"));
            var m = new TestModel();
            Assert.That(m.ContextID, Is.EqualTo(m.ID));
            Assert.That(a.ToString(), Is.EqualTo("Sales"));
        }

        [Test]
        public void PropertyBag_KeysByCallerNameAndConvertsText()
        {
            var c = new TestCube();
            c.Description = "d";
            c.SetData("Order", "12");
            c.SetData("flag", "Yes");
            c.SetData("when", "2024-03-01T10:00:00Z");

            Assert.That(c.GetData("Description").Value, Is.EqualTo("d"));
            Assert.That(c.GetData("description").ValueString(), Is.EqualTo("d"), "keys ignore case");
            Assert.That(c.Order, Is.EqualTo(12));
            Assert.That(c.ValueBoolean("flag"), Is.True);
            Assert.That(c.ValueDate("when"), Is.EqualTo(new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc)));
            Assert.That(c.ValueInt("missing"), Is.EqualTo(0));
            Assert.That(c.GetData("missing").ValueString(), Is.Empty);
            Assert.That(c.HasData("missing"), Is.False);
            Assert.That(c.Data.Select(p => p.Key), Is.SupersetOf(new[] { "ID", "LogicalName", "Description", "Order" }));
        }

        [Test]
        public void Hash_FollowsComparableValuesOnly()
        {
            var a = new TestDimension { Name = "Region", SourceFile = "a.dim" };
            var b = new TestDimension { Name = "Region", SourceFile = "b.dim" };
            Assert.That(a.GetHashStatus1(), Is.EqualTo(b.GetHashStatus1()), "IDs and [NonComparable] values do not count");

            b.Name = "Month";
            Assert.That(a.GetHashStatus1(), Is.Not.EqualTo(b.GetHashStatus1()));
            Assert.That(xTransport.CalculateHash("abc"), Is.EqualTo(xTransport.CalculateHash("abc")).And.Not.EqualTo(xTransport.CalculateHash("abd")));

            var col = a.Columns.Single(c => c.Data.Key == "SourceFile");
            Assert.That(col.MetaData.IsComparable, Is.False);
            Assert.That(a.Columns.Single(c => c.Data.Key == "Name").MetaData.IsComparable, Is.True);
        }

        [Test]
        public void DataSet_RoundTripsAModel()
        {
            var model = new TestModel { Name = "Finance" };
            var sales = new TestCube { Name = "Sales", Order = 3 };
            var region = new TestDimension { Name = "Region" };
            model.AddObject(sales);
            model.AddObject(region);
            sales.AddRelationship(typeof(TestCubeDimension), region);

            DataSet ds = model.DataSetByType("Finance");
            Assert.That(ds.Tables.Cast<DataTable>().Select(t => t.TableName),
                Is.EqualTo(new[] { typeof(TestModel).FullName, typeof(TestCube).FullName, typeof(TestDimension).FullName, typeof(TestCubeDimension).FullName }));

            var back = xContext.FromDatasetByTypes<TestModel>(ds);
            Assert.That(back.ID, Is.EqualTo(model.ID));
            Assert.That(back.Name, Is.EqualTo("Finance"));
            Assert.That(back.GetObject<TestCube>("Sales").Order, Is.EqualTo(3));
            Assert.That(back.Relationships.Single().Target.Name, Is.EqualTo("Region"));
        }

        [Test]
        public void TypesFactory_FindsModelClasses()
        {
            Assert.That(TypesFactory.ResolveType(typeof(TestCube).FullName), Is.EqualTo(typeof(TestCube)));
            Assert.That(TypesFactory.ResolveType(typeof(TestCube).FullName.ToUpperInvariant()), Is.EqualTo(typeof(TestCube)));
            Assert.That(TypesFactory.ResolveType("No.Such.Type"), Is.Null);
            Assert.That(xTransport.TypeExists("RalroRex.xObject"), Is.True);
            Assert.That(TypesFactory.GetDerivedTypes(typeof(xObject)), Does.Contain(typeof(TestCube)).And.Contain(typeof(TestDimension)));
            Assert.That(xObject.CreateClass(typeof(TestDimension).FullName), Is.InstanceOf<TestDimension>());
            Assert.That(xTransport.CreateClass<xRelationship>(typeof(TestCube).FullName), Is.Null, "not a relationship");
        }

        [Test]
        public void ObjectsWithoutCustomRules_HaveNone()
        {
            Assert.That(new TestCube().GetRelationshipsWithCustomSerialisationRules(), Is.Empty);
        }
    }
}

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// EPM reads its export files with XmlSerializer straight into xObject subclasses.
    /// </summary>
    [TestFixture]
    public class XmlModelTests
    {
        public class XmlItem : xObject
        {
            [System.Xml.Serialization.XmlAttribute("name")]
            public new string Name
            {
                get { return ValueString(); }
                set { SetData(nameof(Name), value); }
            }

            [System.Xml.Serialization.XmlElement("description")]
            public string Description
            {
                get { return ValueString(); }
                set { SetData(nameof(Description), value); }
            }
        }

        [Test]
        public void XmlSerializer_ReadsIntoThePropertyBag()
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(XmlItem));
            var item = (XmlItem)serializer.Deserialize(new System.IO.StringReader("<XmlItem name=\"Plan1\"><description>First plan</description></XmlItem>"));

            Assert.That(item.Name, Is.EqualTo("Plan1"));
            Assert.That(((xTransport)item).Name, Is.EqualTo("Plan1"), "one bag key for both Names");
            Assert.That(item.Description, Is.EqualTo("First plan"));
            Assert.That(item.GetData("Description").Value, Is.EqualTo("First plan"));
        }
    }
}
