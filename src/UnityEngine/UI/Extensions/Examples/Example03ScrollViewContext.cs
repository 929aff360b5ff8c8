using System;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// Context class so the ScrollView can be passed extra data.
    /// </summary>
    public class Example03ScrollViewContext
    {
        /// <summary>
        /// Holds the selected cell index and the callback for a pressed cell.
        /// </summary>
        public int SelectedIndex;
        public Action<Example03ScrollViewCell> OnPressedCell;
    }
}
