/*
 * Draws a debug trail of the object's past positions. While debug is on, FixedUpdate samples the
 * position at intervals into a circular buffer of numberOfPoints entries and redraws the buffer
 * every step as connected lines or crosses. Each recorded point can take a hue shifted from the
 * previous one.
 */
using UnityEngine;

public class TrackObject : MonoBehaviour {

    [Header("Points")]
    public int numberOfPoints = 10;
    public int frameInterval = 10;
    Vector2[] trackPoints = new Vector2[10];

    [Header("Colors")]
    public Color lineColor = Color.green;

    [Header("Cross")]
    public bool useCrosses;
    public float crossSize = 0.5f;

    [Header("Debug")]
    public bool debug;

    int progressTimer;
    int currPoint;
    int globalCounter;
    int pointsToDraw;
    int lastPoint;



    Transform theTransform;
    Color[] lineColors;
    Color currColor;
    float currHue;
    float currColorH;
    float currColorS;
    float currColorV;
    public bool shiftHue;



    private void Start() {
        theTransform = transform;
        // The buffers are resized to numberOfPoints here, so changing numberOfPoints later has no
        // effect on the buffer size.
        trackPoints = new Vector2[numberOfPoints];
        lineColors = new Color[numberOfPoints];

        if (debug) MarkPoint();
    }

    private void FixedUpdate() {
        if (debug) {
            // The counter runs up to frameInterval and marks on the following step, so an interval
            // of 10 records every 11 physics steps.
            if (progressTimer < frameInterval) {
                progressTimer++;
            } else {
                progressTimer = 0;
                MarkPoint();
            }

            if (useCrosses) {
                DrawCrosses();
            } else {
                DrawLines();
            }
        }
        
    }

    void DrawLines() {
        // Before the buffer wraps only the filled entries are drawn; after that all of them are.
        pointsToDraw = Mathf.Min(trackPoints.Length, globalCounter);

        if (globalCounter > 0) {
            for (int i = 0; i < pointsToDraw; i++) {
                // Skipping currPoint drops the segment that would join the newest point to the
                // oldest, which sits in the slot about to be overwritten.
                if (i != currPoint) {
                    if (i == 0) {
                        // Index 0 links back to the last slot only once the buffer has wrapped.
                        // Example: 10 points and 12 marks leaves currPoint at 2, drawing 9 to 0
                        // and 0 to 1, then 3 onward.
                        if (globalCounter >= numberOfPoints) {
                            Debug.DrawLine(trackPoints[numberOfPoints - 1], trackPoints[i], lineColors[i]);
                        }
                    } else {
                        Debug.DrawLine(trackPoints[i - 1], trackPoints[i], lineColors[i]);
                    }
                }
            }
        }
    }

    void DrawCrosses() {
        pointsToDraw = Mathf.Min(trackPoints.Length, globalCounter);        

        if (globalCounter > 0) {
            for (int i = 0; i < pointsToDraw; i++) {
                // All crosses use the latest color rather than each point's stored color.
                if (i != currPoint) {
                    DrawCross(trackPoints[i]);
                }
            }
        }
    }

    void DrawCross(Vector2 _pos) {
        Vector2 left = new Vector2(_pos.x - (crossSize * 0.5f), _pos.y);
        Vector2 right = new Vector2(_pos.x + (crossSize * 0.5f), _pos.y);
        Vector2 up = new Vector2(_pos.x, _pos.y + (crossSize * 0.5f)); 
        Vector2 down = new Vector2(_pos.x, _pos.y - (crossSize * 0.5f));

        Debug.DrawLine(left, right, currColor);
        Debug.DrawLine(up, down, currColor);
    }

    public void ShiftHue() {
        if (shiftHue) {
            // The hue wraps past 1, e.g. 0.995 becomes 0.005, while saturation and value come from
            // lineColor.
            currHue += 0.01f;
            if (currHue > 1f) currHue -= 1f;
            Color.RGBToHSV(lineColor, out currColorH, out currColorS, out currColorV);
            currColorH = currHue;

            currColor = Color.HSVToRGB(currColorH, currColorS, currColorV);
        } else {
            currColor = lineColor;
        }
    }

    public void MarkPoint() {
        // Check to never record the same point
        if (globalCounter > 0) {
            // A point equal to the last one recorded is ignored, so a resting object does not fill
            // the buffer; z is not compared.
            if (trackPoints[lastPoint].x == theTransform.position.x && trackPoints[lastPoint].y == theTransform.position.y) return;
        }

        // Mark Point
        trackPoints[currPoint] = theTransform.position;

        // Colors
        ShiftHue();
        lineColors[currPoint] = currColor;

        lastPoint = currPoint;

        // Prepare for next point
        currPoint++;
        // currPoint wraps to reuse the oldest slot, while globalCounter keeps counting every mark.
        if (currPoint >= trackPoints.Length) currPoint = 0;

        globalCounter++;
    }

}
