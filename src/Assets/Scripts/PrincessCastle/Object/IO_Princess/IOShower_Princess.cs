using System;
using System.Collections.Generic;

namespace PrincessCastle.Object
{
    using Core;
    using Core.Enitites;
    using Core.Scene;
    using Core.SO;
    using UnityEngine;

    /// <summary>
    /// Draws a Catmull-Rom curve through points with a LineRenderer. Moving the shower pushes
    /// points 4 to 6 sideways.
    /// </summary>
    public class IOShower_Princess : IOSObject_Princess
    {
        public List<Transform> points = new List<Transform>();
        List<Vector2> newPoints = new List<Vector2>();           //Container to store new lines point
           
        /// <summary>
        /// Each segment between p1 and p2 is sampled in 10 steps.
        /// </summary>
        private float amountOfPoints = 10f;  //Total points caclulated between p1 and p2 

        private float point = 1f;
        /// <summary>
        /// With 0.5 the curve is centripetal; 0 gives the uniform curve and 1 the chordal one.
        /// </summary>
        public float alpha = 0.5f;          //CatMul alpha

        int c, n;
        public GameObject linePrefab;       //Line Renderer prefab

        public GameObject lineObject;

        public override void Init()
        {
            base.Init();
            onReleaseFilter.AddInteractors(1010);
            lineObject = Instantiate(linePrefab, new Vector3(0,0,-3),Quaternion.identity);
            CatmulRom();
            // positionCount is fixed here to the initial sample count. OnMoved only overwrites
            // existing positions, so any extra samples are dropped.
            for (int i = 0; i < newPoints.Count; i++)
            {
                if (c < newPoints.Count)
                {
                    lineObject.GetComponent<LineRenderer>().positionCount = c + 1;
                    lineObject.GetComponent<LineRenderer>().SetPosition(c, new Vector3(newPoints[c].x,
                        newPoints[c].y, -2));
                    c++;
                }
            }
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            transform.rotation = Quaternion.Euler(0, 0, -90);
        }
        protected override void OnMoved(Vector2 moveVector)
        {
            base.OnMoved(moveVector);
            // Needs at least 7 points. Points 4 to 6 sit 1 unit outward from the shower's x (left
            // of 0 gives x − 1, otherwise x + 1), and their y is kept.
            for (int i = 4; i < 7; i++)
            {
                if (transform.position.x < 0)
                {
                    points[i].position = new Vector3(transform.position.x - point,
                        points[i].position.y);

                }
                else if (transform.position.x >= 0)
                {
                    points[i].position = new Vector3(transform.position.x + point,
                        points[i].position.y);

                }
            }
            CatmulRom();
            for (int i = 0; i < newPoints.Count; i++)
            {
                if (i < lineObject.GetComponent<LineRenderer>().positionCount)
                {
                    lineObject.GetComponent<LineRenderer>().SetPosition(i, new Vector3(newPoints[i].x,
                        newPoints[i].y, -2));
                }
                else break;
            }
        }

        

        void CatmulRom()
        {
            // N points give N − 3 segments of about 10 samples each; for example, 8 points give
            // about 50 samples.
            newPoints.Clear();
            for (int i = 0; i < points.Count; i++)
            {
                if (i + 3 < points.Count)
                {
                    Vector2 p0 = points[i].position;
                    Vector2 p1 = points[i + 1].position;
                    Vector2 p2 = points[i + 2].position;
                    Vector2 p3 = points[i + 3].position;

                    float t0 = 0.0f;
                    float t1 = GetT(t0, p0, p1);
                    float t2 = GetT(t1, p1, p2);
                    float t3 = GetT(t2, p2, p3);

                    // Only the span from p1 to p2 is drawn; p0 and p3 only shape it.
                    for (float t = t1; t < t2; t += ((t2 - t1) / amountOfPoints))
                    {
                        Vector2 A1 = (t1 - t) / (t1 - t0) * p0 + (t - t0) / (t1 - t0) * p1;
                        Vector2 A2 = (t2 - t) / (t2 - t1) * p1 + (t - t1) / (t2 - t1) * p2;
                        Vector2 A3 = (t3 - t) / (t3 - t2) * p2 + (t - t2) / (t3 - t2) * p3;

                        Vector2 B1 = (t2 - t) / (t2 - t0) * A1 + (t - t0) / (t2 - t0) * A2;
                        Vector2 B2 = (t3 - t) / (t3 - t1) * A2 + (t - t1) / (t3 - t1) * A3;

                        Vector2 C = (t2 - t) / (t2 - t1) * B1 + (t - t1) / (t2 - t1) * B2;
                        newPoints.Add(C);
                    }
                }
            }
        }
        /// <summary>
        /// Returns t plus distance to the power alpha. For example, points 4 apart with alpha 0.5
        /// give t + 2. Consecutive points must be distinct, because the knot differences are
        /// divided by.
        /// </summary>
        float GetT(float t, Vector2 p0, Vector2 p1)
        {
            float a = Mathf.Pow((p1.x - p0.x), 2.0f) + Mathf.Pow((p1.y - p0.y), 2.0f);
            float b = Mathf.Pow(a, alpha * 0.5f);
            return (b + t);
        }
        public override void OnReleased()
        {
            // Undoes the −90 tilt from OnSelected before the base release runs.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            base.OnReleased();
        }
    }
}
