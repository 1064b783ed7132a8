using UnityEngine;

// 맨드레이크 머리 위 퀘스트 표시. 누르면 그 맨드레이크의 퀘스트 창을 연다.
public class QuestIndicator : MonoBehaviour
{
	public void onclick_QuestIndicator()
	{
		Quest quest = GetComponentInParent<Mandrake>().prop_LinkedQuest;
		if (quest == null)
			return;

		GameObject rootview_Quest_Center = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Rootviews/rootview_quest_Center"));
		rootview_Quest_Center.GetComponent<rootview_quest_Center>().Show(quest);
	}
}
