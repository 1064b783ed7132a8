/*
 * Builds a dialog's choice menu of up to four buttons from a Dialog_String table and sends the
 * picked option on to the next dialog. Show reads the selectable rows for a key, fills the labels
 * and m_Goto, and stacks the visible buttons. OnClick_Select turns the stored goto string into a
 * rootview_Dialog.ShowDialog call, then Exit restores every button and hides the menu. In hide
 * mode, m_Uid and m_Total persist between calls, so options already listed or picked can be
 * filtered out or greyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class view_Choice : MonoBehaviour 
{
	private List<GameObject>     m_Btn   = new List<GameObject>();
	private List<UILabel>        m_Label = new List<UILabel>();
	private List<string>         m_Goto   = new List<string>();
	/// <summary>
	/// Y position of the top button, indexed by the number of visible buttons (1 gives 0, 2 gives
	/// 55, 3 gives 110, 4 gives 165); with the 105 gap the stack stays centred, e.g. three buttons
	/// sit at 110, 5 and -100.
	/// </summary>
	private int[]                m_Pos   = {165,0,55,110,165};
	private int                  m_PosGap= 105;
	private bool                 m_Init = false;
	[HideInInspector]
	public int                   m_SelectCount;
	private int                  m_CashingKey;
	private string               m_Hide = string.Empty;

	[HideInInspector]
	public List<int>             m_Uid = new List<int>();
	[HideInInspector]
	public List<int>             m_Total = new List<int>();
	private rootview_Dialog      m_Dialog;

	//Initialize
	private void Initialize()
	{
		// Expects the menu two levels below the rootview_Dialog; child order defines the button
		// index used by m_Label and by OnClick_Select.
		m_Dialog = gameObject.transform.parent.parent.GetComponent<rootview_Dialog>();

		for(int i=0; i<gameObject.transform.childCount; i++)
		{
			m_Btn.Add(gameObject.transform.GetChild(i).gameObject);
			m_Label.Add(ObjectFinder.Seek(m_Btn[i],"Label").GetComponent<UILabel>());
		}
	}

	//Show
	public void Show(int group, int key, int uid, string hide)
	{
		// A new key starts a fresh menu; m_CashingKey begins at 0, so a first call with key 0
		// keeps the still empty lists.
		if(m_CashingKey != key)
		{
			m_CashingKey = key;
			m_SelectCount = 0;
			m_Goto.Clear();
		}

		if(!m_Init)
		{
			m_Init = true;
			Initialize();
		}

		int SelectCount;

		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,string.Format("Dialog_String{0}",group),string.Format("key={0} and select_text='Y'",key),false,"count(select_text) count");
		query.Step();
		SelectCount = query.GetInteger("count");

		for(int i=0; i<SelectCount; i++)
		{
			query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,string.Format("Dialog_String{0}",group),string.Format("key={0} and uid={1}",key,uid+i),false,"*");
			query.Step();

			if(query.GetString("select_text") == "Y")
			{
				if(hide == "N")
				{
                    m_Uid.Clear();
                }

				if(m_Uid.Count != 0)
				{
					if(!m_Uid.Contains(uid+i))
					{
						m_Uid.Add(uid+i);

						m_Label[i].text = TextConvertor.Reserved_Word(query.GetString("text"));
						// m_Goto grows in selection order while the label goes to slot i, so they
						// line up only when no earlier row was skipped.
						m_Goto.Add(query.GetString("select_goto"));
						m_SelectCount ++;
					}
                }
				else
				{
					m_Uid.Add(uid+i);
					
					m_Label[i].text = TextConvertor.Reserved_Word(query.GetString("text"));
					m_Goto.Add(query.GetString("select_goto"));
					m_SelectCount ++;
				}
			}

			query.Release();
		}

		m_Hide = hide;

		if(hide == "Y")
		{
			int count = 0;
			// With at least m_SelectCount-1 picks recorded, all options show and only the last
			// stays clickable; otherwise the last is held back. E.g. 3 options and 2 picks: count
			// 3, buttons 0 and 1 greyed.
			if(m_Total.Count >= m_SelectCount -1)
			{
				count = m_SelectCount;
			}
			else
			{
				count = m_SelectCount-1;
			}

			for(int i=0; i<4;i++)
			{
				if(count > i)
				{
					m_Btn[i].SetActive(true);
				}
				else
				{
					m_Btn[i].SetActive(false);
				}
			}

			m_Btn[0].transform.localPosition = new Vector3(0,m_Pos[count],0);

			for(int i=0; i< count; i++)
			{
				if(i != 0)
				{
					m_Btn[i].transform.localPosition = new Vector3(0,m_Btn[0].transform.localPosition.y-(m_PosGap*i),0);
				}

				if(m_Total.Count >= m_SelectCount -1 && i < count-1)
				{
					m_Btn[i].GetComponent<UIButton>().enabled = false;
					ObjectFinder.Seek(m_Btn[i],"Background").GetComponent<UISprite>().color = Color.grey;
				}
			}
		}
		else
		{
			for(int i=0; i<4;i++)
			{
				if(m_SelectCount > i)
				{
					m_Btn[i].SetActive(true);
				}
				else
				{
					m_Btn[i].SetActive(false);
				}
			}

			m_Btn[0].transform.localPosition = new Vector3(0,m_Pos[m_SelectCount],0);

			for(int i=0; i< m_SelectCount; i++)
			{
				if(i != 0)
				{
					m_Btn[i].transform.localPosition = new Vector3(0,m_Btn[0].transform.localPosition.y-(m_PosGap*i),0);
				}
			}
		}
	}
	//버튼스크립트
	public void OnClick_Select(GameObject obj)
	{
		// The characters after the seventh in the button name must be its index.
		int i = int.Parse(obj.name.Substring(7));
		
		// The goto string must hold three comma separated integers, given to ShowDialog as its
		// first, second and fifth arguments.
		string[] go = m_Goto[i].Split(',');

		m_Btn[i].GetComponent<UIButton>().enabled = false;

		if(m_Hide == "Y")
		{
			if(!m_Total.Contains(m_Uid[i]))
			{
				m_Total.Add(m_Uid[i]);
			}

			// Once the last option's button is visible, the pick history starts over.
			if(m_Btn[m_SelectCount-1].activeSelf)
			{
				m_Total.Clear();
			}
		}

		m_Dialog.ShowDialog(int.Parse(go[0]),int.Parse(go[1]),false,null,int.Parse(go[2]));
		Exit();
	}

	//다이알로그 화면에 있는 choice를 비활성화 시켜준다.
	public void Exit()
	{
		m_Hide = string.Empty;
		gameObject.transform.parent.parent.GetComponent<rootview_Dialog>().m_ActiveChoice = false;

		for(int i=0; i<m_Btn.Count; i++)
		{
			m_Btn[i].GetComponent<UIButton>().enabled = true;
			// Restores the default tint that Show replaced with grey.
			ObjectFinder.Seek(m_Btn[i],"Background").GetComponent<UISprite>().color = new Color(197f/255f,251f/255f,1f);
		}

		gameObject.SetActive(false);
	}
}
