/*
 * A modal option that shows one integer from an inclusive range and wraps around at both ends.
 * Populate resets to the minimum, and SelectIndex folds any index into the range, updates the
 * label and reports the offset from MinValue, not the shown value.
 */
using System;
using TMPro;
using UnityEngine;

public class InfiniteWheelModalOption : ModalDrawerOption
{
    public class InfiniteWheelSetupData : ModalOptionSetupData
    {
        public int MinValue { get; }
        public int MaxValue { get; }
        public Action<int> OnIndexSelected { get; }

        public override ModalDrawerEntryType EntryType => ModalDrawerEntryType.InfiniteWheel;

        public InfiniteWheelSetupData(int minValue, int maxValue, Action<int> onIndexSelected)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            OnIndexSelected = onIndexSelected;
        }
    }

    [SerializeField] private TMP_Text valueText;

    public int SelectedIndex { get; private set; }

    private InfiniteWheelSetupData wheel => (InfiniteWheelSetupData)Data;

    protected override void Populate(ModalOptionSetupData data)
    {
        SelectedIndex = 0;
        valueText.text = wheel.MinValue.ToString();
    }

    public void SelectIndex(int index)
    {
        int count = wheel.MaxValue - wheel.MinValue + 1;
        // The double modulo keeps negative indexes in range: with min 1 and max 5 (count 5), index
        // -1 gives ((-1 % 5) + 5) % 5 = 4, which is shown as 5.
        SelectedIndex = ((index % count) + count) % count;
        valueText.text = (wheel.MinValue + SelectedIndex).ToString();
        wheel.OnIndexSelected?.Invoke(SelectedIndex);
    }
}
