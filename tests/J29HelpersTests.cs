/*
 * Checks standalone helpers against fixed inputs. It reads element texts and semicolon-separated
 * float rows from an in-memory XML asset, does interpolation and distance arithmetic, and tests
 * overlaps of bounds and rectangles. It also lists a parent's children.
 */
using MyFormulas;
using MyObjectManager;
using MyTextManager;
using UnityEngine;
using Xunit;

public class J29HelpersTests
{
	[Fact]
	public void J29_XmlTextsAndFloatRows()
	{
		TextAsset xml = new TextAsset("<root>\n<line>first</line>\n<line>second</line>\n<row>1.5;2;-3;</row>\n<row>4;</row>\n</root>");

		Assert.Equal(new[] { "first", "second" }, MyXmlManager.GetTextByElement("line", xml));
		// The trailing ";" in "1.5;2;-3;" must not add an empty entry, so the first row holds
		// three floats.
		float[][] rows = MyXmlManager.GetFloatsFromString("row", ";", xml);
		Assert.Equal(new[] { 1.5f, 2f, -3f }, rows[0]);
		Assert.Equal(new[] { 4f }, rows[1]);
	}

	[Fact]
	public void J29_MathAndIntersections()
	{
		// The expected 15 fits 5 mapped linearly from 0..10 onto 10..20.
		Assert.Equal(15f, MyMath.MinMaxInterpolation(0f, 10f, 10f, 20f, 5f));
		Assert.Equal(3f, MyMath.HorizontalDistance(-1f, 2f));

		Bounds a = new Bounds(Vector3.zero, new Vector3(2f, 2f, 0f));
		// The z of 9 differs, yet the boxes overlap in x and y, so they count as intersecting.
		Assert.True(MyIntersections.ZindependentIntersection(a, new Bounds(new Vector3(0.4f, 0.4f, 9f), Vector3.one)));
		Assert.False(MyIntersections.ZindependentIntersection(a, new Bounds(new Vector3(3f, 0f, 0f), Vector3.one)));
		Assert.True(MyIntersections.ZindependentIntersection(a, new Bounds(new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 0f))));
		Assert.True(MyIntersections.RectanglesIntersect(new Rect(0f, 0f, 2f, 2f), new Rect(1f, 1f, 2f, 2f)));
		// A height of -2 from y 3 covers y 1..3, which overlaps 0..2.
		Assert.True(MyIntersections.RectanglesIntersect(new Rect(0f, 0f, 2f, 2f), new Rect(1f, 3f, 2f, -2f)));
		Assert.False(MyIntersections.RectanglesIntersect(new Rect(0f, 0f, 2f, 2f), new Rect(3f, 0f, 1f, 1f)));
		Assert.True(MyIntersections.RectanglesIntersect(new Rect(0f, 0f, 2f, 2f), new Rect(0f, 0f, 2f, 2f)));
	}

	[Fact]
	public void J29_SelectionAndTransformHelpers()
	{
		// The reset engine leaves only the objects made below, in creation order.
		Play.NewStart();
		GameObject parent = new GameObject("parent");
		new GameObject("a").transform.parent = parent.transform;
		new GameObject("b").transform.parent = parent.transform;

		GameObject[] children = MySelectionManager.SelectChildren(parent);

		Assert.Equal(new[] { "a", "b" }, System.Array.ConvertAll(children, c => c.name));
	}
}
