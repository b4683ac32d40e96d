/*
 * Keeps the checkbox groups in the checklist window exclusive. Checking one of cbCat1–3, or one of
 * the three cbZpusobPrepr boxes, unchecks its siblings, while unchecking a box leaves its group
 * empty. The cbLimitAno/cbLimitNe pair is enabled only while cbZpusobPreprKus is chosen, and it
 * remembers its last choice while disabled.
 */
using Pellato.Wpf.Windows;
using Logic.ViewModels;
using System.Windows;

namespace Pellato.Wpf.Views;

public partial class ChecklistView
{
   /// <summary>
   /// Gate for the limit handlers. While it is false, their Checked and Unchecked events change
   /// neither the remembered values nor the partner box.
   /// </summary>
   private bool _cbLimitIsEditable = false;
   private bool _cbLimitAnoLastValue = false;
   private bool _cbLimitNeLastValue = false;

   public ChecklistView(ChecklistViewModel model)
      : base(model)
   {
      InitializeComponent();
   }

   #region change checkboxes

   private void cbCat1_Checked(object sender, RoutedEventArgs e)
   {
      cbCat2.IsChecked = false;
      cbCat3.IsChecked = false;
   }

   private void cbCat2_Checked(object sender, RoutedEventArgs e)
   {
      cbCat1.IsChecked = false;
      cbCat3.IsChecked = false;
   }

   private void cbCat3_Checked(object sender, RoutedEventArgs e)
   {
      cbCat1.IsChecked = false;
      cbCat2.IsChecked = false;
   }

   private void cbZpusobPreprKus_Checked(object sender, RoutedEventArgs e)
   {
      cbZpusobPreprVolne.IsChecked = false;
      cbZpusobPreprCist.IsChecked = false;

      // The flag is set before restoring so that the restore passes the gate. Restoring Ano as
      // true also unchecks Ne through cbLimitAno_Checked.
      _cbLimitIsEditable = true;
      cbLimitAno.IsChecked = _cbLimitAnoLastValue;
      cbLimitAno.IsEnabled = true;
      cbLimitNe.IsChecked = _cbLimitNeLastValue;
      cbLimitNe.IsEnabled = true;
   }

   private void cbZpusobPreprVolne_Checked(object sender, RoutedEventArgs e)
   {
      cbZpusobPreprKus.IsChecked = false;
      cbZpusobPreprCist.IsChecked = false;

      // Clearing the flag first makes the Unchecked handlers return early, so the remembered
      // values survive. For example, check Ne under Kus and switch to Volne; switching back to Kus
      // checks Ne again.
      _cbLimitIsEditable = false;
      cbLimitAno.IsChecked = false;
      cbLimitAno.IsEnabled = false;
      cbLimitNe.IsChecked = false;
      cbLimitNe.IsEnabled = false;
   }

   private void cbZpusobPreprCist_Checked(object sender, RoutedEventArgs e)
   {
      cbZpusobPreprVolne.IsChecked = false;
      cbZpusobPreprKus.IsChecked = false;

      _cbLimitIsEditable = false;
      cbLimitAno.IsChecked = false;
      cbLimitAno.IsEnabled = false;
      cbLimitNe.IsChecked = false;
      cbLimitNe.IsEnabled = false;
   }

   private void cbLimitAno_Checked(object sender, RoutedEventArgs e)
   {
      if (!_cbLimitIsEditable)
         return;

      _cbLimitAnoLastValue = true;
      cbLimitNe.IsChecked = false;
   }

   private void cbLimitNe_Checked(object sender, RoutedEventArgs e)
   {
      if (!_cbLimitIsEditable)
         return;

      _cbLimitNeLastValue = true;
      cbLimitAno.IsChecked = false;
   }

   private void cbLimitAno_Unchecked(object sender, RoutedEventArgs e)
   {
      if (!_cbLimitIsEditable)
         return;

      _cbLimitAnoLastValue = false;
   }

   private void cbLimitNe_Unchecked(object sender, RoutedEventArgs e)
   {
      if (!_cbLimitIsEditable)
         return;

      _cbLimitNeLastValue = false;
   }

   #endregion
}
