/*
 * Draws hint text over an empty, unfocused text box through a WPF adorner, switched on by the
 * WaterMark attached property. Setting the property hooks the text box's events: Loaded adds the
 * adorner once, and later text and focus changes invalidate it. Each invalidation makes OnRender
 * check again whether the hint should show. The adorner draws the text itself, taking its font
 * settings from a hidden helper text box that copies the target's style.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Provides attached properties for adding watermark functionality to TextBox controls.
/// </summary>
public static class TextboxWaterMark
{
    /// <summary>
    /// Dependency property for the watermark text content.
    /// </summary>
    public static readonly DependencyProperty WaterMarkProperty =
            DependencyProperty.RegisterAttached("WaterMark", typeof(string), typeof(TextboxWaterMark),
                new PropertyMetadata(string.Empty, OnWaterMarkChanged));

    /// <summary>
    /// Gets the watermark text from the specified control.
    /// </summary>
    /// <param name="control">The control to get the watermark from.</param>
    /// <returns>The watermark text.</returns>
    public static string GetWaterMark(Control control)
    {
        return (string)control.GetValue(WaterMarkProperty);
    }

    /// <summary>
    /// Sets the watermark text on the specified control.
    /// </summary>
    /// <param name="control">The control to set the watermark on.</param>
    /// <param name="value">The watermark text to set.</param>
    public static void SetWaterMark(Control control, string value)
    {
        control.SetValue(WaterMarkProperty, value);
    }

    /// <summary>
    /// Handles changes to the watermark property and sets up watermark functionality on TextBox controls.
    /// </summary>
    /// <param name="d">The dependency object that changed.</param>
    /// <param name="e">Event arguments containing information about the property change.</param>
    private static void OnWaterMarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only TextBox targets are wired; on any other control the value is stored but has no
        // effect.
        if (d is TextBox textBox)
        {
            if (e.NewValue is string watermark)
            {
                // The adorner is added on Loaded because the adorner layer is found through the
                // visual tree, which is not available earlier.
                textBox.Loaded += (s, a) =>
                {
                    AddWatermarkAdorner(textBox, watermark);
                    RefreshAdornment();
                };

                // These handlers only invalidate; whether the hint is drawn is decided in
                // WaterMarkAdorner.OnRender.
                textBox.TextChanged += (s, a) => RefreshAdornment();
                textBox.GotFocus += (s, a) => RefreshAdornment();
                textBox.LostFocus += (s, a) => RefreshAdornment();
            }
        }

        // Returns quietly when no adorner layer or adorner exists yet, for example when an event
        // fires before Loaded.
        void RefreshAdornment()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(textBox);
            if (layer == null)
            {
                return;
            }

            Adorner[] adorners = layer.GetAdorners(textBox);
            if (adorners == null)
            {
                return;
            }

            foreach (WaterMarkAdorner adorner in adorners.OfType<WaterMarkAdorner>())
            {
                adorner.InvalidateVisual();
            }
        }
    }

    /// <summary>
    /// Adds a watermark adorner to the specified TextBox control.
    /// </summary>
    /// <param name="textBox">The TextBox control to add the watermark to.</param>
    /// <param name="watermark">The watermark text to display.</param>
    private static void AddWatermarkAdorner(TextBox textBox, string watermark)
    {
        AdornerLayer layer = AdornerLayer.GetAdornerLayer(textBox);
        if (layer == null)
        {
            return;
        }

        Adorner[] adorners = layer.GetAdorners(textBox);
        // The check for an existing WaterMarkAdorner keeps one hint per box when Loaded fires
        // again, such as after the box is re-added to the tree.
        if (adorners == null || !adorners.OfType<WaterMarkAdorner>().Any())
        {
            WaterMarkAdorner adorner = new(textBox, watermark);
            layer.Add(adorner);
            textBox.IsVisibleChanged += (s, ev) =>
            {
                // NewValue is a boxed bool whose text is "True" or "False", so the adorner shows
                // only while the text box is visible.
                adorner.Visibility = ev.NewValue?.ToString() == "True" ? Visibility.Visible : Visibility.Hidden;
            };
        }
    }
}

/// <summary>
/// Adorner class that renders watermark text on a UI element.
/// </summary>
internal class WaterMarkAdorner : Adorner
{
    /// <summary>
    /// Never displayed; it only carries the hint text and the font, size and brush that its copied
    /// style gives it.
    /// </summary>
    readonly TextBox waterMarkTextBox;

    /// <summary>
    /// Initializes a new instance of the WaterMarkAdorner class.
    /// </summary>
    /// <param name="adornedElement">The element being adorned.</param>
    /// <param name="waterMark">The watermark text to display.</param>
    public WaterMarkAdorner(UIElement adornedElement, string waterMark) : base(adornedElement)
    {
        // Hit testing is off so clicks on the hint reach the text box underneath.
        IsHitTestVisible = false; 

        waterMarkTextBox = new TextBox
        {
            Text = waterMark,
            Style = (adornedElement as TextBox).Style
        };
    }

    /// <summary>
    /// Renders the watermark text onto the adorned element.
    /// </summary>
    /// <param name="drawingContext">The drawing context to use for rendering.</param>
    protected override void OnRender(DrawingContext drawingContext)
    {
        // Draws only when the box is empty and unfocused, so typing or focusing hides the hint at
        // the next invalidation.
        if (AdornedElement is TextBox textBox && string.IsNullOrEmpty(textBox.Text) && !textBox.IsFocused)
        {
            // A fixed offset in device-independent units from the box's top-left corner, not taken
            // from its padding.
            Point point = new(12, 7);

            drawingContext.DrawText(new FormattedText(waterMarkTextBox.Text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(waterMarkTextBox.FontFamily, waterMarkTextBox.FontStyle,
                             waterMarkTextBox.FontWeight, waterMarkTextBox.FontStretch),
                waterMarkTextBox.FontSize, waterMarkTextBox.Foreground,
                VisualTreeHelper.GetDpi(this).PixelsPerDip), point);
        }
    }
}
