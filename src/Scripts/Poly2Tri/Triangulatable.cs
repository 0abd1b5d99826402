using System.Collections.Generic;
using Poly2Tri.Triangulation.Delaunay;
using Poly2Tri.Triangulation.Sets;

namespace Poly2Tri.Triangulation
{
	/// <summary>This interface needs to be implemented by the triangulatable objects.</summary>
	public interface Triangulatable
	{
		/// <summary>Gets points of the object.</summary>
		IList<TriangulationPoint> Points { get; }
		/// <summary>Gets triangles of the object.</summary>
		IList<DelaunayTriangle> Triangles { get; }
		/// <summary>Gets the object triangulation mode.</summary>
		TriangulationMode TriangulationMode { get; }

		/// <summary>Prepares the object to triangulation.</summary>
		/// <param name="tcx">The triangulation context.</param>
		void PrepareTriangulation( TriangulationContext tcx );

		/// <summary>Adds the triangle.</summary>
		/// <param name="t">The triangle.</param>
		void AddTriangle( DelaunayTriangle t );
		/// <summary>Adds list of triangles.</summary>
		/// <param name="list">The list of triangles.</param>
		void AddTriangles( IEnumerable<DelaunayTriangle> list );
		/// <summary>Cleare all triangles.</summary>
		void ClearTriangles();
	}
}
