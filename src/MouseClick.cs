using UnityEngine;
 
/// <summary>
/// Sends MouseDown, MouseDrag and MouseUp to the frontmost sprite under the pointer. The target is
/// picked once on press and reused through drag and release.
/// </summary>
public class MouseClick : MonoBehaviour
{
    private GameObject leftClickedObject;
    private GameObject heldObject;
    // Until the first press picks a target, a held button or a release has nothing to send to.
    private GetFrontmostRaycastHitResult frontmostRaycastHit = new GetFrontmostRaycastHitResult { nothingClicked = true };
    public struct GetFrontmostRaycastHitResult
    {
        public RaycastHit2D rayCastHit2D;
        public bool nothingClicked;
    }
 

    private bool showDebug;
    private SpriteRenderer spriteRenderer;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)){
            frontmostRaycastHit = GetFrontmostRaycastHit();
            if (!frontmostRaycastHit.nothingClicked) {
                leftClickedObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                leftClickedObject.SendMessage("MouseDown", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);
            }
        } else if (Input.GetMouseButton(0)) {
            // No new raycast happens while dragging, so the object under the pointer at press
            // keeps getting the drag events even if the pointer leaves it.
            if (!frontmostRaycastHit.nothingClicked) {
                heldObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                heldObject.SendMessage("MouseDrag", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);
            }
        } else if (Input.GetMouseButtonUp(0)) {
            if (!frontmostRaycastHit.nothingClicked) {
                heldObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                heldObject.SendMessage("MouseUp", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);
            }
        }


    }
 
    /// <summary>
    /// Gets the frontmost raycast hit under the mouse position.
    /// </summary>
    /// <returns>The raycast hit.</returns>
    private GetFrontmostRaycastHitResult GetFrontmostRaycastHit() {
        GetFrontmostRaycastHitResult results = new GetFrontmostRaycastHitResult();
        if (showDebug) {
            Debug.Log("GetFrontmostRaycastHit");
        }
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A linecast from a point to itself returns every 2D collider that overlaps that point.
        RaycastHit2D[] rayCastHit2Ds = Physics2D.LinecastAll(pos, pos);

        if (rayCastHit2Ds.Length != 0) {
            //Make two empty int arrays
            int frontmostSortingLayerValue = int.MinValue;
            int[] frontmostSortingLayerValues = new int[rayCastHit2Ds.Length];
            int[] frontmostOrderInLayers = new int[rayCastHit2Ds.Length];
            int frontmostOrderInLayer = int.MinValue;
            //At the index that corresponds to the index of the RayCastHit2D, add its sorting layer value to frontmostSortingLayerValues and its order in layer to frontmostOrderInLayers
            int frontmostIndex = 0;
            for (int i = 0; i < rayCastHit2Ds.Length; i++) {
                // Every hit collider needs a SpriteRenderer on the same GameObject, because the
                // sorting values are read from it.
                spriteRenderer = rayCastHit2Ds[i].collider.gameObject.GetComponent<SpriteRenderer>();
                frontmostSortingLayerValues[i] = SortingLayer.GetLayerValueFromID(spriteRenderer.sortingLayerID);
                if (showDebug) {
                    Debug.Log("spriteRenderer.sortingLayerName=" + spriteRenderer.sortingLayerName);
                }
                frontmostOrderInLayers[i] = spriteRenderer.sortingOrder;
                if (showDebug) {
                    Debug.Log("spriteRenderer.sortingOrder=" + spriteRenderer.sortingOrder);
                }
            }
            //Search the arrays for the highest values. Because the sortingLayer with the highest value gets rendered on top no matter what, the arrays need separate for loops.
            for (int i = 0; i < frontmostSortingLayerValues.Length; i++) {
                // The layer with the highest value, its place in the render order, is chosen as the
                // front layer. IDs are only names for the layers and say nothing of that order.
                if (frontmostSortingLayerValues[i] >= frontmostSortingLayerValue || frontmostSortingLayerValue == int.MinValue) {
                    frontmostSortingLayerValue = frontmostSortingLayerValues[i];
                }
            }
            for (int i = 0; i < frontmostOrderInLayers.Length; i++) {
                // Only hits on the chosen layer compete on order. Because the comparison uses >=,
                // the last hit with the top order wins ties. The order starts below any real
                // order, so a hit on the chosen layer is picked even when its order is negative.
                if (frontmostOrderInLayers[i] >= frontmostOrderInLayer && frontmostSortingLayerValues[i] == frontmostSortingLayerValue) {
                    frontmostOrderInLayer = frontmostOrderInLayers[i];
                    frontmostIndex = i;
                }
            }
            if (showDebug) {
                Debug.Log("How many sprites have been clicked on: " + rayCastHit2Ds.Length);
            }
            if (showDebug) {
                Debug.Log("Frontmost sorting layer value: " + frontmostSortingLayerValue);
            }
            if (showDebug) {
                Debug.Log("Frontmost order in layer: " + frontmostOrderInLayer);
            }
            results.rayCastHit2D = rayCastHit2Ds[frontmostIndex];
            results.nothingClicked = false;
            return results;
        } else {
            //Nothing was clicked
            if (showDebug) {
                Debug.Log("Nothing clicked.");
            }
            results.nothingClicked = true;
            return results;
        }
    }
}
