using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VELROVIK;
using System.Security.Cryptography;


// 로컬 DB Query 접근 매니저 객체
public class LocalDBManager {

	public delegate void delegate_InitializeComplete();

    // LocalDB 파일을 가르키는 객체
    static SQLiteDB m_MainDB = null;

    // 쿼리 캐시 테이블
    // RequireCache 조건으로 캐싱된 쿼리가 저장됨.
    // SELECT 문과 해당 테이블 이름은 일종의 필터로 사용됨.
    static Dictionary<string, Dictionary<string, SQLiteQuery>> m_dic_QueryResult = new Dictionary<string, Dictionary<string, SQLiteQuery>>();

    // Delegate to call next sequence
	static Execution.Delegate m_OnComplete_Initialize = null;

    /// <summary>
    /// LoadingMonitor.Initialize reads this flag to decide whether localized text can be looked up.
    /// </summary>
    public static bool m_LoadCompleted = false;//LocalDB가 로드 됬는지 검사하는 변수

    public static string m_LastCalledQueryString = null;//마지막에 호출된 쿼리스트링

    /// <summary>
    /// 로컬 DB 초기화 플로우, 전처리가 필요하면 Execution 객체의 플로우로 처리해야 합니다.
    /// </summary>
    /// <param name="arg_Next">고유 직업 데이터를 서버로 부터 수신</param>
	public static void Initialize(Execution.Delegate arg_Next) {
        // 로컬 DB 초기화가 종료된 이후 실행할 명령
		m_OnComplete_Initialize = arg_Next;

        string path = null;
        // Every language other than KOREA loads the English bundle.
        switch (UserInfoManager.m_Language)
        {
            case LanguageTypes.KOREA:
                path = "localdb_kor.unity3d";
                break;
            default:
                path = "localdb_eng.unity3d";
                break;
        }
        Debug.Log(UserInfoManager.m_Language+" LocalDBManager Initialize");
        // Asset Bundle에 저장되어있는 로컬 데이터를 복원하여 Query 객체 구성
        ObjectFinder.Seek("AssetBundleManager").GetComponent<AssetBundleManager>().GetSingleAssetBundle(path,OnComplete_Loading, null);
	}

	/// <summary>
	/// LocalDB에 Query를 요청합니다.
	/// </summary>
	/// <param name="arg_Style">SELECT, UPDATE, INSERT, DELETE 중 하나입니다.</param>
	/// <param name="arg_TableName">테이블 이름을 말합니다.</param>
	/// <param name="arg_Condition">쿼리의 조건을 말합니다.</param>
	/// <param name="RequireCache">해당 쿼리가 상대적으로 빈번하게 호출되는 경우 캐싱을 통해 비동기 상태로 DB 접근 횟수를 경감시킵니다.</param>
	/// <param name="arg_Params">STYLE별 DB 접근에 필요한 파라미터를 말합니다. </param>
	public static SQLiteQuery GetQueryResult(QueryBuilder.Style arg_Style, string arg_TableName, string arg_Condition, bool RequireCache = false, params string[] arg_Params) {
        // Build query from mandatory parameters
        QueryBuilder qb = new QueryBuilder();
        qb.m_Style = arg_Style;
        qb.m_TableName = arg_TableName;
        qb.SetCondition(arg_Condition);

        // Input variable parameters
        switch (arg_Style)
        {
            case QueryBuilder.Style.SELECT:
                for (int counter = 0; counter < arg_Params.Length; counter++)
                    qb.Add(arg_Params[counter]);
                break;
            case QueryBuilder.Style.UPDATE:
            case QueryBuilder.Style.INSERT:
                // UPDATE and INSERT read parameters in groups of three, and each third value must
                // parse as an int or int.Parse throws. With 7 parameters, 7 / 3 = 2 groups are
                // read and the last value is ignored.
                for (int counter = 0; counter < arg_Params.Length / 3; counter++)
                    qb.Add(arg_Params[counter * 3], arg_Params[counter * 3 + 1], int.Parse(arg_Params[counter * 3 + 2]));
                break;
            case QueryBuilder.Style.DELETE:
                break;
        }

        // If it defines in advance with non-cache style, just return query result.
        if (!RequireCache)
        {
            // The caller owns an uncached query and releases it after stepping, as UserInfoIsEmpty
            // does.
            return new SQLiteQuery(m_MainDB, qb.GetQueryString());
        }

        // Caching style.
        switch (arg_Style)
        {
            case QueryBuilder.Style.SELECT:

                // The cache key is the MD5 of the full query text, filed under the table name so a
                // write can drop all of that table's entries at once.
                string queryString = GetMD5String(qb.GetQueryString());
                
                //테이블 딕셔너리에 테이블이 존재하는지 체크
                if (m_dic_QueryResult.ContainsKey(arg_TableName) && m_dic_QueryResult[arg_TableName].ContainsKey(queryString))
                {
                    //존재한다면 
                    Debug.Log("Cached");
                    // Every caller gets the same cached object, so it is rewound first. Releasing
                    // it outside ReleaseQuery would leave a released query in the cache.
                    m_dic_QueryResult[arg_TableName][queryString].Reset();
                    return m_dic_QueryResult[arg_TableName][queryString];
                }
                else
                {
                    //없다면 쿼리 리저트에 
                    SQLiteQuery sqlQuery = new SQLiteQuery(m_MainDB, qb.GetQueryString());

                    //테이블 딕셔너리에 테이블이 존재하는지 체크
                    if (m_dic_QueryResult.ContainsKey(arg_TableName))
                    {
                        m_dic_QueryResult[arg_TableName].Add(queryString, sqlQuery);
                    }
                    else
                    {
                        Dictionary<string, SQLiteQuery> queryResult = new Dictionary<string, SQLiteQuery>();
                        queryResult.Add(queryString, sqlQuery);
                        m_dic_QueryResult.Add(arg_TableName, queryResult);
                    }
                    return sqlQuery;
                }

            // Any write to a table drops every cached SELECT of that table, releasing each one
            // before the entry is removed. Other tables keep their cache.
            case QueryBuilder.Style.UPDATE:
            case QueryBuilder.Style.INSERT:
            case QueryBuilder.Style.DELETE:
                if (m_dic_QueryResult.ContainsKey(arg_TableName))
                {
                    //해당 테이블 한 캐시 삭제
                    foreach (KeyValuePair<string, SQLiteQuery> result in m_dic_QueryResult[arg_TableName])
                    {
                        result.Value.Release();
                    }
                    m_dic_QueryResult.Remove(arg_TableName);
                    Debug.Log(string.Format("Specified cached table was removed:{0}", arg_TableName));
                }
                return new SQLiteQuery(m_MainDB, qb.GetQueryString());

            default:
                return null;
        }
	}

	/// <summary>
	/// 인증 목적으로 쿼리에서 사용한 리소스들을 해제합니다.
	/// </summary>
	/// <param name="arg_Query">GetQueryString을 통해 받은 오브젝트</param>
	public static void ReleaseQuery(SQLiteQuery arg_Query) {

        // Only cached queries are found here; a query that is not in the cache is left unreleased.
        // Returning right after Remove stops the loop before the changed dictionary is enumerated
        // again, which would throw.
        foreach (KeyValuePair<string,Dictionary<string, SQLiteQuery>> result in m_dic_QueryResult)
        {
            foreach (KeyValuePair<string, SQLiteQuery> queryDic in result.Value)
            {
                if (queryDic.Value == arg_Query)
                {
                    queryDic.Value.Release();
                    m_dic_QueryResult[result.Key].Remove(queryDic.Key);
                    Debug.Log("Query Removed");
                    return;
                }
            }

        }//foreach
	}

    /// <summary>
    /// 유저정보가 비어있는지 체크
    /// </summary>
    public static bool UserInfoIsEmpty()
    {
        SQLiteQuery ethicQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "User", "id=1", false, "userid");

        if (ethicQuery.Step())
        {
            ethicQuery.Release();
            // 유저정보가 존재
            return false;
        }
        else
        {
            ethicQuery.Release();
            // 유저정보가 비어있으 비어있는 테이블 체크
            return true;
        }
    }


    
    /// <summary>
    /// 로컬 DB 초기화가 종료된 이후 처리하는 콜백 메서드
    /// </summary>
    /// <param name="arg_AssetBundle">Asset Bundle that has loaded.</param>
    /// <param name="arg_Param">Myparam.</param>
    static void OnComplete_Loading(AssetBundle arg_AssetBundle, object arg_Param){
		// The local db file has been placed in app
		// file stream has opened which points the local db copied to device.
		// SQLiteConnection 객체를 생성할 때 local db가 열려있다는 가정하에 file stream 객체를 두번째 인자로 전송
		// 로컬 DB 파일스트림 생성
        DevSettingsSO devSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
        TextAsset Localdbasset = null;

        Localdbasset = (TextAsset)arg_AssetBundle.LoadAsset("LocalDB", typeof(TextAsset));
        
        // The DB bytes are copied into a MemoryStream so the database stays readable after the
        // bundle and its TextAsset are unloaded below.
        MemoryStream ms = new MemoryStream();
        Debug.Log(devSettings.m_LocalDBFrom);
        Debug.Log(Localdbasset);
        ms.Write(Localdbasset.bytes, 0, Localdbasset.bytes.Length);
        
        
        m_MainDB = new SQLiteDB();
        m_MainDB.OpenStream("LocalDB", ms);

        if (arg_AssetBundle != null)
        {
            arg_AssetBundle.Unload(true);
        }
        	
		// m_LoadCompleted is set before the completion delegate runs, so code started by that
		// delegate already sees the DB as loaded.
		LogMessage.Print("LocalDB manager has been initialized");
        //로컬 DB가 다 로드 되면 로딩이 완료됬다는 표시 변수
        m_LoadCompleted = true;
		// 로컬 DB 초기화 종료 이후 처리를 위한 델리게이트 객체 실행
        m_OnComplete_Initialize(true);
	}

    // MD5 생성

    static string GetMD5String(string arg_Source)
    {
        // 스트링을 바이트 배열로 변환
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(arg_Source);

        // Md5 해시 생성
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        //md5 바이트배열 MD5 스트링으로 변환
        string result = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString gives lowercase hex without a leading zero, so each byte is padded
            // to two digits: 0x0A becomes "0a", not "a".
            result += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        // 16 hash bytes already give 32 characters, so this padding never changes the result.
        result = result.PadLeft(32, '0');

        Debug.Log(result);

        return result;
    }
}
