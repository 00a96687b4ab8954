/*
 * Supplies the Graphviz attribute sets that TM1Diagram applies to nodes and flows when it writes
 * DOT output. Each property getter builds a new ElementStyle and fills it by parsing an attribute
 * string with FromString, so every read gives a separate instance. Node styles share an ellipse
 * outline, an icon image, a label placed below and a fixed height, and differ mainly in the image
 * file. Flow styles set only an edge color, a zero font size and white text, and some also set
 * URLFormat. Focus styles start from a base node style and pass a few overriding attributes to
 * UpdateStyle.
 */
using TM1;
using RalroRex.Diagrams;

namespace DordaTix.Graphics
{
    /// <summary>
    /// Holds no state, and TM1Diagram creates a new Styles on each read of its TM1Styles property,
    /// so a style can be changed after it is returned without affecting any later read.
    /// </summary>
    public class Styles
    {
        //Objects
        public ElementStyle Model
        {
            get
            {
                // TM1Diagram also uses this for the server connector nodes it adds for external
                // mappings, copying it by turning it into a string with ToString and parsing that
                // into a new ElementStyle.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/model24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ModelDisabled
        {
            get
            {
                // Same attributes as Model with only the image swapped, so the disabled state
                // shows through the icon alone.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/model24disabled.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle Cube
        {
            get
            {
                // CubeFocus reads this property as its starting point, so a change here also
                // changes the focus look.
                return new ElementStyle().FromString(@"box =""white"",shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/cube24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle CubeFocus
        {
            get
            {
                // Only shape, color and style are passed to UpdateStyle on a newly built Cube
                // style, so the icon, font, label position and height come from Cube.
                return this.Cube.UpdateStyle(@"shape=""box"",color=""grey"",style=""dashed""");
            }
        }

        public ElementStyle CubeMini
        {
            get
            {
                // Mini variants differ from their full versions only in the image, cube.svg here
                // against cube24.svg.
                return new ElementStyle().FromString(@"box =""white"",shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/cube.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle CubeParameterMini
        {
            get
            {
                // URLActive is set in the initializer before FromString parses the attributes, and
                // it is false here, unlike CubeMini.
                return new ElementStyle() { URLActive = false }.FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/cube_param.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle InvalidCube
        {
            get
            {
                // Same attributes as Cube apart from the image, so an invalid cube differs only by
                // its icon.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/cube24_invalid.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle InvalidCubeMini
        {
            get
            {
                // Mini form of InvalidCube, and it carries the same box attribute as Cube and
                // CubeMini.
                return new ElementStyle().FromString(@"box =""white"",shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/cube_invalid.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle InvalidDimension
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/dimension24_invalid.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle Process
        {
            get
            {
                // ProcessFocus reads this property as its starting point, so a change here also
                // changes the focus look.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ProcessFocus
        {
            get
            {
                // Applies the same three overrides as CubeFocus and DimensionFocus, so the three
                // focus styles stay alike apart from the icon.
                return this.Process.UpdateStyle(@"shape=""box"",color=""grey"",style=""dashed""");
            }
        }

        public ElementStyle InvalidProcess
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process24_invalid.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ParamProcess
        {
            get
            {
                // Uses the same image as ParameterObject; the two differ only in that
                // ParameterObject sets URLActive to false.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process24_param.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ProcessMini
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle Dimension
        {
            get
            {
                // DimensionFocus reads this property as its starting point, so a change here also
                // changes the focus look.
                return new ElementStyle().FromString(@"box =""white"",shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/dimension24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle DimensionFocus
        {
            get
            {
                return this.Dimension.UpdateStyle(@"shape=""box"",color=""grey"",style=""dashed""");
            }
        }

        public ElementStyle Application
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style=""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/application24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle TextFile
        {
            get
            {
                // TextFile and TextDataSource parse the same string, so a text file and a text
                // data source look alike on a diagram.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/file24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ParameterObject
        {
            get
            {
                return new ElementStyle() { URLActive = false }.FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process24_param.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ParameterObjectMini
        {
            get
            {
                // Mini form of ParameterObject, with URLActive also set to false and the
                // process_param.svg image.
                return new ElementStyle() { URLActive = false }.FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/process_param.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle TextDataSource
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/file24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle OdbcDataSource
        {
            get
            {
                // OdbcDataSource, SubsetDataSource, ProcessDataSource and OtherDataSource parse
                // the same string, so the kind of data source cannot be told from its style; each
                // is a separate literal, so changing one leaves the others unchanged.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle SubsetDataSource
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ProcessDataSource
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle ProcessDataSourceMini
        {
            get
            {
                // ProcessDataSourceMini and OtherDataSourceMini share this string, differing from
                // their full forms only in the image.
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle OtherDataSource
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource24.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle OtherDataSourceMini
        {
            get
            {
                return new ElementStyle().FromString(@"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""skin/datasource.svg"",labelloc=b,height=0.7");
            }
        }

        public ElementStyle SummaryFlow
        {
            get
            {
                // The color is a hex RGB value, and URLFormat is set to SummaryFlow, the same text
                // TM1Diagram passes to AddFlow for external mapping flows.
                return new ElementStyle() { URLFormat = "SummaryFlow" }.FromString(@"color=""#326596"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle RuleFlow
        {
            get
            {
                return new ElementStyle() { URLFormat = "RuleFlow" }.FromString(@"color=""#39554F"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle RuleLinkFlow
        {
            get
            {
                // Unlike RuleFlow, this sets no URLFormat, so it keeps whatever value ElementStyle
                // starts with.
                return new ElementStyle().FromString(@"color=""#3DA977"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle FeederFlow
        {
            get
            {
                return new ElementStyle() { URLFormat = "FeederFlow" }.FromString(@"color=""#31D68B"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle LinkedProcessFlow
        {
            get
            {
                // Sets no URLFormat either, like RuleLinkFlow.
                return new ElementStyle().FromString(@"color=""#2E2E3B"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle ProcessFlow
        {
            get
            {
                return new ElementStyle() { URLFormat = "ProcessFlow" }.FromString(@"color=""#52A2E4"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle MetadataUpdateFlow
        {
            get
            {
                // URLFormat is MetadataUpdate rather than the property name, and the color matches
                // both cross-server flows.
                return new ElementStyle() { URLFormat = "MetadataUpdate" }.FromString(@"color=""#CCCCCC"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle DatasourceFlow
        {
            get
            {
                // This URLFormat value contains spaces, unlike the other flow styles.
                return new ElementStyle() { URLFormat = "Data Source Flow" }.FromString(@"color=""#FF4365"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle CrossServerAutomatedFlow
        {
            get
            {
                // TM1Diagram.ExternalMappingTypeStyle returns this only when the mapping type is
                // exactly "Automatic"; URLActive is false for both cross-server flows.
                return new ElementStyle() { URLActive = false, URLFormat = "AutomatedSummaryFlow" }.FromString(@"color=""#CCCCCC"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle CrossServerManualFlow
        {
            get
            {
                // Returned for every other mapping type, including null, and it differs from the
                // automated flow only by its dashed line and URLFormat.
                return new ElementStyle() { URLActive = false, URLFormat = "ManualSummaryFlow" }.FromString(@"color=""#CCCCCC"", style=""dashed"", fontsize=0, fontcolor=""white""");
            }
        }

        public ElementStyle Cluster
        {
            get
            {
                // DelimiterCharacter is set to ';' before FromString runs, so this attribute
                // string is split on semicolons rather than the commas used by the other styles.
                return new ElementStyle() { DelimiterCharacter = ';' }.FromString(@"color=""#CCCCCC"";style=""dashed""");
            }
        }
    }
}
