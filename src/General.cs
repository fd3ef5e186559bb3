/*
 * Copies resident photos between the database and JPEG files named FOTO_<id>.jpg under the
 * application's RECURSOS\FOTOS folder. All queries and stored-procedure calls go through the
 * NEGFichas.General instance created in the constructor. CargarImagen treats an existing file as a
 * cache and queries only when the file is missing. GuardarImagenBBDD sends a file's bytes to a
 * stored procedure named by the caller. Both methods show exceptions in a message box instead of
 * rethrowing them.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

using System.IO;

namespace NEGFotos
{
    public class General
    {
        NEGFichas.General negFichas;

        public General()
        {
            negFichas = new NEGFichas.General();
        }

        /// <summary>
        /// Returns the photo's path. It returns an empty string if the query has no row, the bytes
        /// are empty, or an exception occurs. A pCadenaSQL of "-1" selects the default query by id.
        /// </summary>
        public string CargarImagen(int pidResidente, string pCadenaSQL = "-1")
        {
            System.Data.DataTable aux = new System.Data.DataTable();

            byte[] vImgRecuperada;
            string vRuta = "";
            try
            {
                // An existing file is returned without querying, so a photo changed in the
                // database is not picked up while the file exists.
                if (!My.MyProject.Computer.FileSystem.FileExists(My.MyProject.Application.Info.DirectoryPath + @"\RECURSOS\FOTOS\FOTO_" + Conversions.ToString(pidResidente) + ".jpg"))
                {
                    //Si la cadena no viene informada creamos una
                    if (Operators.CompareString(pCadenaSQL, "-1", false) == 0)
                    {
                        pCadenaSQL = "SELECT FOTO FROM RESFOTO WHERE idResidente= " + Conversions.ToString(pidResidente) + "";
                    }


                    aux = negFichas.EjecutarSelect(pCadenaSQL);

                    if (aux.Rows.Count > 0)
                    {
                        vImgRecuperada = (byte[])(aux.Rows[0][0]);
                        if (vImgRecuperada.Length > 0)
                        {
                            // UBound is Length - 1, so one byte fewer is written than is stored;
                            // for example, a 1000-byte file saved as 1001 bytes is written back as
                            // 1000.
                            Int64 LongitudImagen = Information.UBound(vImgRecuperada, 1);
                            vRuta = My.MyProject.Application.Info.DirectoryPath + @"\RECURSOS\FOTOS\FOTO_" + Conversions.ToString(pidResidente) + ".jpg";
                            FileStream fs = new FileStream(vRuta, FileMode.OpenOrCreate, FileAccess.Write);
                            fs.Write(vImgRecuperada, 0, (int)LongitudImagen);
                            fs.Close();
                            fs = null;
                        }
                    }
                }
                else
                {

                    vRuta = My.MyProject.Application.Info.DirectoryPath + @"\RECURSOS\FOTOS\FOTO_" + Conversions.ToString(pidResidente) + ".jpg";
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show(ex.Message, "CargarImagen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ProjectData.ClearProjectError();
            }
            return vRuta;
        }

        /// <param name="pidTabla">idResidente o idCentroTrabajo</param>
        public void GuardarImagenBBDD(string pRutaFoto, string pSP, int pidTabla)
        {
            try
            {
                FileStream fs;

                byte[] vContImagen;
                string vRutaArchivo = pRutaFoto;
                fs = new FileStream(vRutaArchivo, FileMode.OpenOrCreate, FileAccess.Read);
                // The array is one byte longer than the file, and that trailing zero byte is
                // dropped again by CargarImagen.
                vContImagen = new byte[(int)(fs.Length + 1)];
                fs.Read(vContImagen, 0, (int)fs.Length);
                fs.Close();
                fs = null;

                negFichas.EjecutarProcedimientoAlmacenado(pSP, vContImagen, pidTabla);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show(ex.Message, "GuardarImagenBBDD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ProjectData.ClearProjectError();
            }
        }
    }
}
