/*
 * Holds MySQL connection settings read from the application's appSettings and assembles them into
 * a connection string; conectar must run before con is read, since con starts null.
 */
using System;
using System.Configuration;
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
            conserver = ConfigurationManager.AppSettings["conserver"];
            conport = ConfigurationManager.AppSettings["conport"];
            condatabase = ConfigurationManager.AppSettings["condatabase"];
            conuser = ConfigurationManager.AppSettings["conuser"];
            conpassword = ConfigurationManager.AppSettings["conpassword"];


            // Adds options that require SSL and convert zero MySQL dates instead of failing on
            // them; a setting missing from config concatenates as empty text.
            constring = "server=" + conserver + ";user id=" + conuser + ";password=" + conpassword + ";port=" + conport + ";database=" + condatabase + ";Allow User Variables=True;persistsecurityinfo=True;Convert Zero Datetime=True;SslMode = Required;";
            con = constring;
        }
        public void cerrar()
        {

        }
    }
}
