/*
 * Each frame, casts a ray from the camera through the mouse and takes the first hit on the object
 * named BaseTerrain. It converts that point through SettingsManager and shows X and negated Z in
 * the TextMeshPro label on this GameObject.
 */
using TMPro;
using UnityEngine;

public class MouseCoordinateTracker : MonoBehaviour
{
    public Camera cam;

    private Vector3 gameMousePosition;
    private TextMeshProUGUI coordText;

    private void Awake()
    {
        coordText = gameObject.GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        FindWorldPosition();
        // Format "0.#" keeps at most one decimal: 12.34 shows 12.3 and 5.0 shows 5.
        coordText.text = "X: " + gameMousePosition.x.ToString("0.#") + "\nZ: " + (-gameMousePosition.z).ToString("0.#");
    }

    public void FindWorldPosition()
    {
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 5000);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.gameObject.name == "BaseTerrain")
            {
                gameMousePosition = new Vector3(hits[i].point.x, 0, hits[i].point.z);
                gameMousePosition = SettingsManager.Instance.ConvertMetrics(gameMousePosition);
                return;
            }
        }
        // A miss stores 999 in every axis without conversion, so the label shows X 999 and Z -999.
        gameMousePosition = new Vector3(999, 999, 999);
    }
}
