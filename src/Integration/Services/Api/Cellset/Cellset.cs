using Integration.Services.Api.Cubes;
using System.Collections.Generic;

namespace Integration.Services.Api.Cellset
{
    /// <summary>
    /// Cellset result made up of its cube, its axes and its cells.
    /// </summary>
    public class Cellset : OData
    {
        /// <summary>
        /// Gets the Cellset ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets the Cellset cube
        /// </summary>
        public IEnumerable<Cube> Cube { get; set; }

        /// <summary>
        /// Gets the Cellset axes
        /// </summary>
        public IEnumerable<CellsetAxis> Axes { get; set; }

        /// <summary>
        /// Gets the Cellset cells
        /// </summary>
        public IEnumerable<CellsetCell> Cells { get; set; }
    }
}
