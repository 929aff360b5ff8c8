using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }

    /// <summary>
    /// Fills the scroll view once at start with 20 cells, labelled "Cell 0" to "Cell 19".
    /// </summary>
    public class Example02Scene : MonoBehaviour
    {
        [SerializeField] Example02ScrollView scrollView = default;

        void Start()
        {
            // Example of data to be shown in ScrollView
            var items = Enumerable.Range(0, 20)
                .Select(i => new Example02CellDto { Message = $"Cell {i}" })
                .ToList();

            // Passing the Data to ScrollView.
            scrollView.UpdateData(items);
        }
    }
}
