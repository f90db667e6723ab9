/*
 * Shows one checkbox per value of the bound report component's enum type and keeps the component's
 * SelectedValues bit mask in step with them. Each box is labelled with a localized resource
 * string, falling back to the value's Description attribute, and starts checked if all of its bits
 * are set in the mask. Checking a box adds its value to the mask and unchecking subtracts it. Each
 * change runs the SelectedValueChanged command so listeners can react. Assigning a new
 * ReportComponent clears the panel and rebuilds every box from that component.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportFieldsView.xaml
    /// </summary>
    public partial class ReportFieldsView : UserControl
    {
        public static readonly DependencyProperty SelectedValueChangedProperty =
            DependencyProperty.Register("SelectedValueChanged", typeof(RelayCommand), typeof(ReportFieldsView), new PropertyMetadata(null));

        public RelayCommand SelectedValueChanged
        {
            get { return (RelayCommand)GetValue(SelectedValueChangedProperty); }
            set
            {
                SetValue(SelectedValueChangedProperty, value);
            }
        }

        public static readonly DependencyProperty ReportComponentProperty =
            DependencyProperty.Register("ReportComponent", typeof(ReportComponent), typeof(ReportFieldsView), new PropertyMetadata(new ReportComponent(), OnComponentChanged));
        public ReportComponent ReportComponent
        {
            get { return (ReportComponent)GetValue(ReportComponentProperty); }
            set
            {
                SetValue(ReportComponentProperty, value);
            }
        }
        public ReportFieldsView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs whenever ReportComponent is replaced; clearing first keeps the old component's
        /// boxes from staying next to the new ones.
        /// </summary>
        private static void OnComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ReportFieldsView ReportFieldsView)
            {
                ReportFieldsView.CheckBoxPanel.Children.Clear();
                ReportFieldsView.InitializeReportFields();
            }
        }
        /// <summary>
        /// User changes the controls, State the controls with selected values
        /// </summary>
        public void InitializeReportFields()
        {
            //Stating the controls based on the reportComponent values
            foreach (int value in ReportComponent.ComponentType.GetEnumValues())
            {
                // Each value is read as an int, so the enum type must be int-backed for the
                // foreach cast to succeed.
                string name = Enum.GetName(ReportComponent.ComponentType, value);
                string custDesc = name;
                System.Reflection.FieldInfo field = ReportComponent.ComponentType.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    // The resource key is the Description text with its spaces removed, so "A B"
                    // looks up "AB".
                    object localCustomDesc = attribute == null ? null : UI.Resources.Resources.ResourceManager.GetString(attribute.Description.Replace(" ", ""));
                    // A missing or empty resource string falls back to the raw Description; if the
                    // field lookup failed, the enum name set above is kept.
                    custDesc = string.IsNullOrEmpty(localCustomDesc as string) ? attribute?.Description : localCustomDesc.ToString();
                }
                // A box is checked only when all of its bits are in the mask, e.g. value 4 with
                // mask 6 gives 4 & 6 = 4, so it is checked.
                bool isChecked = (value & ReportComponent.SelectedValues) == value;
                addCheckboxField(custDesc, value, isChecked);
            }

            // Runs once after the rebuild so listeners see the starting selection.
            SelectedValueChanged?.Execute(null);
        }
        private void addCheckboxField(string Text, int value, bool isChecked)
        {
            CheckBox col = new CheckBox();
            col.Content = Text;
            // IsChecked is set before the handlers are attached, so building a box does not fire
            // Checked and does not change the mask.
            col.IsChecked = isChecked;
            col.Tag = value;
            col.Style = (Style)FindResource("ReportCheckBoxStyle");
            col.Checked += CheckBox_Checked;
            col.Unchecked += CheckBox_UnChecked;
            this.CheckBoxPanel.Children.Add(col);
        }

        /// <summary>
        /// Check box checked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="E"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs E)
        {
            // The Tag holds the box's enum value; if parsing fails, value stays 0 and the mask is
            // unchanged.
            int.TryParse((sender as CheckBox).Tag?.ToString(), out int value);
            ReportComponent.SelectedValues += value;
            SelectedValueChanged?.Execute(null);
        }

        /// <summary>
        /// Check box unchecked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="E"></param>
        private void CheckBox_UnChecked(object sender, RoutedEventArgs E)
        {
            int.TryParse((sender as CheckBox).Tag?.ToString(), out int value);
            ReportComponent.SelectedValues -= value;
            SelectedValueChanged?.Execute(null);
        }
    }
}
