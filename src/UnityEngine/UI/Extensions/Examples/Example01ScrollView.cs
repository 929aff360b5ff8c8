using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// Scroll view processing
    /// </summary>
    public class Example01ScrollView : FancyScrollView<Example01CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        void Awake()
        {
            // The FancyScrollView setup runs before the position listener is added.
            base.Awake();
            // Every scroll position change redraws the cells.
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        /// <summary>
        /// Keeps a reference to the list passed in. The data count is set before UpdateContents so
        /// the layout matches the new size.
        /// </summary>
        public void UpdateData(List<Example01CellDto> data)
        {
            // Adding data to CellData so it can be used internally.
            cellData = data;

            // Informing the ScrollPositionController how many cells are present.
            scrollPositionController.SetDataCount(cellData.Count);

            // Since you are just passing the data now, refresh the contents.
            UpdateContents();
        }
    }
}
