/*
 * Runs PostgreSQL queries and stored procedures, each call opening its own connection from the
 * string read once in the constructor and disposing it before returning.
 */
using System.Configuration;
using System.Data;
using Npgsql;

namespace NEGFichas
{
    // Capa de datos: la cadena de conexion es la entrada NEGFichas del App.config del programa que llama.
    public class General
    {
        string cadenaConexion;

        public General()
        {
            // A missing NEGFichas entry makes the indexer return null, so this throws when the
            // object is built.
            cadenaConexion = ConfigurationManager.ConnectionStrings["NEGFichas"].ConnectionString;
        }

        public DataTable EjecutarSelect(string pCadenaSQL)
        {
            DataTable vTabla = new DataTable();
            using (NpgsqlConnection vConexion = new NpgsqlConnection(cadenaConexion))
            using (NpgsqlDataAdapter vAdaptador = new NpgsqlDataAdapter(pCadenaSQL, vConexion))
            {
                // Fill opens and closes the connection itself, and the filled table stays usable
                // after disposal.
                vAdaptador.Fill(vTabla);
            }
            return vTabla;
        }

        public void EjecutarProcedimientoAlmacenado(string pSP, byte[] pImagen, int pidTabla)
        {
            using (NpgsqlConnection vConexion = new NpgsqlConnection(cadenaConexion))
            using (NpgsqlCommand vComando = new NpgsqlCommand(pSP, vConexion))
            {
                vComando.CommandType = CommandType.StoredProcedure;
                // Parameters are unnamed and bound by position, so the image must be added before
                // the id.
                vComando.Parameters.AddWithValue(pImagen);
                vComando.Parameters.AddWithValue(pidTabla);
                vConexion.Open();
                vComando.ExecuteNonQuery();
            }
        }
    }
}
