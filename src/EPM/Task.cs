/*
 * A searchable, comparable xObject describing a task. Most properties store their values through
 * SetData under literal keys equal to the property names. They read those values back through
 * ValueString, ValueInt or ValueBoolean. StartDate and DueDate are ordinary auto-properties
 * outside that store.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;
using EPM.Enums;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Task : xObject
    {
        public Task() : base() { }
        /// <summary>
        /// Overrides the base UniqueName to keep it under the literal key UniqueName. Because keys
        /// here are literals, renaming a property leaves its stored key unchanged.
        /// </summary>
        public override string UniqueName { get { return base.ValueString("UniqueName"); } set { base.SetData("UniqueName", value); } }
        /// <summary>
        /// The setter hands the enum value itself to SetData, while the getter reads an int and
        /// casts it. A stored number with no matching TaskType member still casts without error.
        /// </summary>
        public EPM.Enums.TaskType TaskType { get { return (EPM.Enums.TaskType)base.ValueInt("TaskType"); } set { base.SetData("TaskType", value); } }
        public int Position { get { return base.ValueInt("Position"); } set { base.SetData("Position", value); } }
        public string Dependency { get { return base.ValueString("Dependency"); } set { base.SetData("Dependency", value); } }
        /// <summary>
        /// StartDate and DueDate are never passed to SetData, and until assigned they hold
        /// DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public int Duration { get { return this.ValueInt("Duration"); } set { this.SetData("Duration", value); } }
        public string Instructions { get { return this.ValueString("Instructions"); } set { this.SetData("Instructions", value); } }
        public string Scenario { get { return this.ValueString("Scenario"); } set { this.SetData("Scenario", value); } }
        public string CopyFromVersion { get { return this.ValueString("CopyFromVersion"); } set { this.SetData("CopyFromVersion", value); } }
        public string CopyToVersion { get { return this.ValueString("CopyToVersion"); } set { this.SetData("CopyToVersion", value); } }
        public string Url { get { return this.ValueString("Url"); } set { this.SetData("Url", value); } }
        public bool UseSso { get { return this.ValueBoolean("UseSso"); } set { this.SetData("UseSso", value); } }
        public string ArtifactType { get { return this.ValueString("ArtifactType"); } set { this.SetData("ArtifactType", value); } }
        public string PMDimension { get { return this.ValueString("PMDimension"); } set { this.SetData("PMDimension", value); } }
        public string LoadMethod { get { return this.ValueString("LoadMethod"); } set { this.SetData("LoadMethod", value); } }
        public string FormFolderName { get { return this.ValueString("FormFolderName"); } set { this.SetData("FormFolderName", value); } }
        public string Dimension { get { return this.ValueString("Dimension"); } set { this.SetData("Dimension", value); } }
    }
}
