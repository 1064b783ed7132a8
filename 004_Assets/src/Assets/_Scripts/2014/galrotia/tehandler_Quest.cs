using UnityEngine;

public class tehandler_Quest : MonoBehaviour
{
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void RefreshQuestList()
    {
        model_NormalQuest.RefreshQuest(true);
    }
}
