/*
 * Keeps a label showing the saved coin total, and rewrites the text only in frames where the
 * stored value differs from the last one shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour {

    public Text _CoinText;

    /// <summary>
    /// Starting at -1 makes the first Update differ from any non-negative total, so the text gets
    /// written.
    /// </summary>
    private int currentCoinVal = -1;

    private void OnAwake() {
        currentCoinVal = StaticVariables.iTotalCoins;
        _CoinText.text = string.Empty + currentCoinVal;
    }

    void Update() {
        if (currentCoinVal != StaticVariables.iTotalCoins) {
            currentCoinVal = StaticVariables.iTotalCoins;
            _CoinText.text = string.Empty + currentCoinVal;
        }
    }
}
