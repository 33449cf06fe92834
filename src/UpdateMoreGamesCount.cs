/*
 * Each time the object is enabled, fills its text with the MoreGames string from
 * ExternalInterfaceHandler, using the Text on the same object when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMoreGamesCount : MonoBehaviour {
    public Text _CountText;
    private void OnEnable() {
        if (_CountText == null) {
            _CountText = GetComponent<Text>();
        }
        _CountText.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.MoreGames);
    }
}
