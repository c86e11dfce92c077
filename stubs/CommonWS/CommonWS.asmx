<%@ WebService Language="C#" Class="CommonWS" %>
// Stand-in for the company's CommonMenu authority web service (namespace DRAMERIA.CommonMenu):
// GetAuthorityMenuList, answered from menu.txt beside this file, and LoginAuthority, which checks the
// user name and password against users.txt beside this file.

using System;
using System.Data;
using System.IO;
using System.Web.Services;
using System.Xml.Serialization;

[WebService(Namespace = "DRAMERIA.CommonMenu")]
public class CommonWS : WebService
{
    /// <summary>
    /// The menu of a user: the rows of menu.txt with that USER_ID, or the rows marked * when the user has none.
    /// </summary>
    [WebMethod]
    public DataTable GetAuthorityMenuList(string userID, string sysId)
    {
        DataTable dt = new DataTable("MENU");
        foreach (string column in new string[] { "MENU_ID", "MENU_PID", "MENU_URL", "MENU_NM" })
            dt.Columns.Add(column);
        string[] lines = File.ReadAllLines(Server.MapPath("~/menu.txt"));
        foreach (string user in new string[] { userID, "*" })
        {
            foreach (string line in lines)
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 5 && fields[0] == user)
                    dt.Rows.Add(fields[1], fields[2], fields[3], fields[4]);
            }
            if (dt.Rows.Count > 0)
                break;
        }
        return dt;
    }

    /// <summary>
    /// True when users.txt holds this user with this password; else false, with the reason in err.
    /// </summary>
    [WebMethod]
    public bool LoginAuthority(string userID, string password, string sysId, ref ErrMsg err)
    {
        foreach (string line in File.ReadAllLines(Server.MapPath("~/users.txt")))
        {
            string[] fields = line.Split('\t');
            if (fields.Length == 2 && fields[0] == userID && fields[1] == password)
                return true;
        }
        err = new ErrMsg();
        err.MsgZH = "用户名或密码错误";
        return false;
    }
}

[XmlType(Namespace = "DRAMERIA.CommonMenu")]
public class ErrMsg
{
    public string MsgZH;
}
