/*
 * Fourteen shape kinds: basic figures, four triangles, four balloons, and custom polygon or pie.
 */
namespace Selriro.ZalsaVik
{
	public enum eTipoShape
	{
		Rectangle,
		RoundedRectangle,
		Diamond,
		Ellipse,
		TriangleUp,
		TriangleDown,
		TriangleLeft,
		TriangleRight,
		BallonNE,
		BallonNW,
		BallonSW,
		BallonSE,
		CustomPolygon,
		CustomPie
	}
}
