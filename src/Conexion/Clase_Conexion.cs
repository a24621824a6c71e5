using System;
using System.Web;
using MySql.Data.MySqlClient;

namespace webbox_api.Conexion
{
    public class Clase_Conexion
    {
        public string constring = "";
        public string conserver = "";
        public string conport = "";
        public string condatabase = "";
        public string conuser = "";
        public string conpassword = "";
        public string con;

        public void conectar()
        {
            conserver = "db-server.example";
            conport = "3306";
            condatabase = "webbox_prueba3";
            conuser = "admin";
            conpassword = "YOUR_DB_PASSWORD";


            constring = "server=" + conserver + ";user id=" + conuser + ";password=" + conpassword + ";port=" + conport + ";database=" + condatabase + ";Allow User Variables=True;persistsecurityinfo=True;Convert Zero Datetime=True;SslMode = 0;";
            con = constring;
        }
        public void cerrar()
        {

        }
    }
}
