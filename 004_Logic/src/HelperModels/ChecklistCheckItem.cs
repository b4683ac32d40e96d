/*
 * Holds one checklist item: its number, text and possible actions, plus checked, damaged and
 * irrelevant fields whose change-notifying properties the toolkit generates from the
 * ObservableProperty attributes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Logic.HelperModels
{
    public partial class ChecklistCheckItem : ObservableObject
    {
        public string Number { get; set; }
        public List<ChecklistCheckItemAction> Actions { get; set; }
        public string Text { get; set; }
        [ObservableProperty] private bool _checked;
        [ObservableProperty] private bool _damaged;
        [ObservableProperty] private string _irrelevant;
    }
    public class ChecklistCheckItemAction
    {
        public string Text { get; set; }
        public Task Action { get; set; }
    }
}
