/*
 * Hides seven viewer types from the designer's toolbox. Register collects a
 * ToolboxBrowsableAttribute(false) for each type in one attribute table, then publishes that table
 * to MetadataStore so the designer applies it.
 */
using System.Windows;
using System.Windows.Markup;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Model;

namespace AlneRia.SilverlightViewer.Design
{
    public class Metadata : IRegisterMetadata
    {
        public void Register()
        {
            AttributeTableBuilder builder = new AttributeTableBuilder();

            // Toolbox browsability only affects what the toolbox lists, so these types stay usable
            // when written in XAML or code.
            builder.AddCustomAttributes(typeof(HMarker), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HMinimapTool), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HPanZoomBarTool), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HPopup), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HUriTile), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HYahooMapsTile), new ToolboxBrowsableAttribute(false));
            builder.AddCustomAttributes(typeof(HGraphic), new ToolboxBrowsableAttribute(false));

            // The table reflects only attributes added before CreateTable, so every type must be
            // registered above this call.
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }
    }
}
