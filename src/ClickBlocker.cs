using UnityEngine;

// Blocks clicks behind popups while at least one popup asks for it.
public class ClickBlocker : MonoBehaviour
{
    private int _blockCount;

    public void Block()
    {
        _blockCount++;
        gameObject.SetActive(true);
    }

    public void Unblock()
    {
        _blockCount = Mathf.Max(0, _blockCount - 1);
        gameObject.SetActive(_blockCount > 0);
    }
}
