/*
 * Fills the credits screen from the local Credits table on every Show and fits the label's touch
 * collider to the text.
 */
using UnityEngine;

public class rootview_Credits : View
{
    public rootview_Credits() { }

    void Setting()
    {
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Credits",
            string.Format("uid=1"), false, "*");
        query.Step();

        UILabel credits_label = ObjectFinder.Seek(this.gameObject, new string[] { "Root", "[contents]", "[scroll_view]", "lbl" }).GetComponent<UILabel>();
        BoxCollider2D boxcollider = ObjectFinder.Seek(this.gameObject, new string[] { "Root", "[contents]", "[scroll_view]", "lbl" }).GetComponent<BoxCollider2D>();

        credits_label.text = query.GetString("credits");
        // Shifted down by half the height and sized to the label, e.g. a 1200-high label gives
        // offset (0, -600) and height 1200.
        boxcollider.offset = new Vector2(0, -credits_label.height / 2f);
        boxcollider.size = new Vector2(credits_label.width, credits_label.height);

        query.Release();
    }


    public override void Show(params object[] arg_Params)
    {
        Setting();
        gameObject.SetActive(true);
        base.Show(arg_Params);
        m_Prefab = true;
    }

    public override void Hide()
    {
        base.Hide();
    }

    

}
