/*
 * Keeps four database connection settings as columns in the first row of the first table of an XML
 * file, which is read and written through a DataSet, and builds an ADO.NET connection string from
 * them. Every property getter reads the file again through GetXMLValue, so the backing fields only
 * hold the last value read or written. Setters write through SetXMLValue and throw if the save
 * fails. CheckConfigFile can be called first, because reads return null when the file is missing
 * or malformed.
 */
using System;
using System.IO;
using System.Data;

namespace Config
{
    /// <summary>
    /// WinFormConfig 客户端配置信息
    /// </summary>
    public class WinFormConfig
    {
        /// <summary>
        /// This is a relative path, so it resolves against the process's current directory.
        /// </summary>
        private String file = "Config.xml";
        private String _server;
        private String _login;
        private String _pass;
        private String _db;

        public WinFormConfig()
        {

        }

        /// <summary>
        /// 检查配置文件是否存在
        /// </summary>
        public bool CheckConfigFile()
        {
            // This only tests that the file exists; a file with no matching table, row or column
            // still makes the getters return null.
            return new FileInfo(file).Exists;
        }

        /// <summary>
        /// 服务器地址
        /// </summary>
        public String Server
        {
            set
            {
                _server = value;
                // The field is set before the save, so after a failed save it holds a value the
                // file lacks until the next get.
                if (!SetXMLValue("Server", _server))
                    throw new InvalidOperationException("Server could not be saved in " + file);
            }
            get
            {
                // A null from a missing file or key replaces the cached field.
                _server = GetXMLValue("Server");
                return _server;
            }
        }
        /// <summary>
        /// 登陆用户
        /// </summary>
        public String LoginUser
        {
            set
            {
                _login = value;
                if (!SetXMLValue("LoginUser", _login))
                    throw new InvalidOperationException("LoginUser could not be saved in " + file);
            }
            get
            {
                _login = GetXMLValue("LoginUser");
                return _login;
            }
        }
        /// <summary>
        /// 登陆密码
        /// </summary>
        public String PassWord
        {
            set
            {
                _pass = value;
                if (!SetXMLValue("PassWord", _pass))
                    throw new InvalidOperationException("PassWord could not be saved in " + file);
            }
            get
            {
                _pass = GetXMLValue("PassWord");
                return _pass;
            }
        }
        /// <summary>
        /// 数据库
        /// </summary>
        public String DataBase
        {
            set
            {
                _db = value;
                if (!SetXMLValue("DataBase", _db))
                    throw new InvalidOperationException("DataBase could not be saved in " + file);
            }
            get
            {
                _db = GetXMLValue("DataBase");
                return _db;
            }
        }
        /// <summary>
        /// 连接字符串
        /// </summary>
        public String ConnectionString
        {
            get
            {
                // The placeholders follow argument order. A null value formats as empty, so a
                // missing server ends the string with "Data Source=".
                String str = "Password={0};Persist Security Info=True;User ID={1};Initial Catalog={2};Data Source={3}";
                // Each property parses the file separately, so this one call reads it four times.
                return String.Format(str, PassWord, LoginUser, DataBase, Server);
            }
        }

        /// <summary>
        /// 根据关键字获取对应值
        /// </summary>
        private String GetXMLValue(String key)
        {
            DataSet obj = new DataSet();
            try
            {
                obj.ReadXml(file);

                // Any failure here, such as no file, no table, no row or an unknown column,
                // returns null from the catch. A column that exists but is empty in row 0 gives
                // DBNull, whose ToString is "".
                return obj.Tables[0].Rows[0][key].ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                obj.Dispose();
            }
        }

        /// <summary>
        /// 设置关键字和对应值
        /// </summary>
        private bool SetXMLValue(String key, string value)
        {
            DataSet obj = new DataSet();
            try
            {
                obj.ReadXml(file);
                // Only an existing first row and column can be changed; otherwise the catch
                // returns false and the file stays unchanged. The setters then throw.
                DataRow dr = obj.Tables[0].Rows[0];
                dr.BeginEdit();
                // An unknown column name throws, so keys not already in the file cannot be added.
                dr[key] = value;
                dr.EndEdit();
                // WriteXml rewrites the whole file from the DataSet, so every row and column
                // loaded above is saved back with it.
                obj.WriteXml(file);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                obj.Dispose();
            }
        }
    }
}
