public class Model
{
    /*** Method ***/
    // Constructor
    public Model()
    {
    }

    protected static event delegate_Model m_SendRefershMessage = null;

    public delegate void delegate_Model();
    // 외부로부터 리스너를 등록
    public static void RegisterReader(delegate_Model arg_Model)
    {
        m_SendRefershMessage += arg_Model;
    }

    // 외부로부터 리스너를 제거
    public static void UnregisterReader(delegate_Model arg_Model)
    {
        m_SendRefershMessage -= arg_Model;
    }

    // 등록된 리스너 전체에 갱신 메시지 전달
    public static void SendRefreshMessage()
    {
        if (m_SendRefershMessage != null)
        {
            m_SendRefershMessage();
        }
    }
}
