using Poly2Tri.Triangulation.Delaunay;
using Poly2Tri.Triangulation.Sets;

namespace Poly2Tri.Triangulation
{
	/// <summary>Represents possible triangulation mode.</summary>
	public enum TriangulationMode
	{
		/// <summary>Supports only Delaunay triangulation.</summary>
		Unconstrained,
		/// <summary>Supports Delaunay triangulation with constraints.</summary>
		Constrained,
		/// <summary>Supports only simple polygon but it doesn't clear memory after triangulation. So it can be used as navigation mesh.</summary>
		Polygon
	}
}
