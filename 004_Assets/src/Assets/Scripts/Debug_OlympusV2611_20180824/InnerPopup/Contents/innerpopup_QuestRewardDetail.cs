/*
 * Shows up to three reward items centred in a row, with a title and a price button that shows a
 * cash or coin icon.
 */
using UnityEngine;

public class innerpopup_QuestRewardDetail : MonoBehaviour 
{
    public view_FactoryDetailUnit[] Items;
    int m_MaxIndex = -1;

    /// <summary>
    /// The row is the highest visible index and the column is the item index: one item sits at 0,
    /// two at -55 and 55, and three at -110, 0 and 110.
    /// </summary>
    int[,] m_ItemPosX = new int[,]{
        			    { 0, 0, 0 },
        			    { -55, 55, 0},
        			    { -110, 0, 110}
    						};
    public int prop_MaxIndex
    {
        get { return m_MaxIndex; }
        set 
        {
            m_MaxIndex = value;
            for (int i = 0; i < Items.Length; i++)
            {
                view_FactoryDetailUnit unit = Items[i];
                unit.gameObject.SetActive(i<= m_MaxIndex);
                // 자리는 보이는 항목(m_MaxIndex + 1 개)만 정한다
                if (i <= m_MaxIndex)
                    unit.gameObject.transform.localPosition = new Vector2(m_ItemPosX[m_MaxIndex, i], unit.gameObject.transform.localPosition.y);
            }
        }
    }

    public void SetTitle(string arg_Text)
    {
        ObjectFinder.Seek(gameObject, "lbl_Normal_Name").GetComponent<UILabel>().text = arg_Text;
    }

    /// <summary>
    /// Each call makes arg_Index the last visible item, so items must be set in ascending index
    /// order; a later call with a lower index hides the higher ones.
    /// </summary>
    public void SetItem(int arg_Index, string arg_SpriteName, int arg_Number)
    {
        Items[arg_Index].SetInfo(arg_SpriteName, arg_Number.ToString(), true);
        prop_MaxIndex = arg_Index;
    }

    public void SetPrice(bool arg_Cash, int arg_Price)
    {
        ObjectFinder.Seek(gameObject, "btn_TextIcon").GetComponent<btn_TextIcon>().SetIcon(arg_Cash?"Cash":"Coin");
        ObjectFinder.Seek(gameObject, "btn_TextIcon").GetComponent<btn_TextIcon>().SetText(arg_Price.ToString());
    }
}
