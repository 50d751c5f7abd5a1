/*
 * Bends the glyphs of a UI Text onto a circular arc of `radius` units. It reads the generated mesh
 * as a triangle stream, treating each run of six vertices as one glyph quad. Each glyph is turned
 * about its own centre and placed on the circle. The whole result is then shifted so its mean
 * vertex position matches the straight text's. Setting `invert` mirrors the arc to the bottom of
 * the circle and reverses the glyph order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextCircle : BaseMeshEffect
{

    [SerializeField]
    public bool invert = false;

    [SerializeField]
    public int radius = 50;

    [SerializeField]
    public float spaceCoff = 1f;
	
	public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        // A zero radius would divide by zero when computing the angular step, so the mesh is left
        // unchanged.
        if (radius == 0)
        {
            Debug.LogWarning("radius could not be zero!");
            return;
        }

        Text text = GetComponent<Text>();

        TextGenerator generator = text.cachedTextGenerator;

        List<UIVertex> vertices = new List<UIVertex>();
        vh.GetUIVertexStream(vertices);

        // `GetUIVertexStream` emits two triangles, and so six vertices, per glyph quad.
        int wordCount = vertices.Count / 6;

        // Angular step between glyphs, in radians, so the arc length per glyph is about fontSize *
        // spaceCoff. Example: fontSize 20, spaceCoff 1, radius 50 gives 0.4 rad.
        float space = text.fontSize * spaceCoff / (float)radius;

        // Centres the angles on zero. With 5 glyphs initVal is 2, so the angles run 0.8, 0.4, 0,
        // -0.4, -0.8 times `space`, and the middle glyph sits at the top.
        float initVal = wordCount / 2f - 0.5f;

        Vector3 originCenter = Vector3.zero;
        Vector3 newCenter = Vector3.zero;

        for (int i = 0; i < wordCount; i++)
        {
            Vector3 targetPos = Vector3.zero;//将要旋转的文字的中心
            for (int j = 0; j < 6; j++)
            {
                targetPos += vertices[i * 6 + j].position;
            }
            // Summed before the division so that `originCenter` accumulates the untransformed
            // positions of every vertex.
            originCenter += targetPos;
            targetPos /= 6f;
            //逆矩阵，用于求当前字中心点坐标系下的顶点坐标
            Matrix4x4 matrix1 = Matrix4x4.TRS(-targetPos, Quaternion.identity, Vector3.one);


            int flag = invert ? -1 : 1;

            float angle = (initVal - i) * space * flag;

            // Adding PI/2 puts angle 0 at (0, radius), the top of the circle. With flag -1 the
            // point is negated to (0, -radius).
            Vector3 positioned = new Vector3(Mathf.Cos(angle + Mathf.PI / 2f), Mathf.Sin(angle + Mathf.PI / 2f), 0) * radius * flag;

            Quaternion quaternion = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            Matrix4x4 matrix2 = Matrix4x4.TRS(Vector3.zero, quaternion, Vector3.one);

            Matrix4x4 matrix3 = Matrix4x4.TRS(positioned, Quaternion.identity, Vector3.one);

            // Applied right to left: move the glyph centre to the origin, rotate it, then
            // translate it to its point on the circle.
            Matrix4x4 matrix = matrix3 * matrix2 * matrix1;

            for (int j = 0; j < 6; j++)
            {
                UIVertex vertex = vertices[i * 6 + j];
                vertex.position = matrix.MultiplyPoint(vertex.position);

                vertices[i * 6 + j] = vertex;
                newCenter += vertex.position;
            }
        }

        originCenter /= (float)vertices.Count;
        newCenter /= (float)vertices.Count;

        // Mean position before minus mean position after, so the arc stays where the straight line
        // was instead of around the circle centre.
        Vector3 offset = originCenter - newCenter;

        for (int i = 0; i < vertices.Count; i++)
        {
            UIVertex vertex = vertices[i];
            vertex.position += offset;
            vertices[i] = vertex;
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertices);
    }
}
