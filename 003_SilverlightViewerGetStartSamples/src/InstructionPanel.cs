/*
 * A templated content control that takes its size from the Border named Container in its template
 * rather than from its content.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public class InstructionPanel : ContentControl
    {
        private Border container;

        public InstructionPanel()
        {
            this.DefaultStyleKey = typeof(InstructionPanel);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // MeasureOverride measures this element, so the template must be applied before layout
            // measures the panel.
            this.container = (Border)this.GetTemplateChild("Container");
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            UIElement element = (UIElement)this.Content;

            container.Measure(availableSize);
            return container.DesiredSize;
        }
    }
}
