/*
 * Checks saving a photo through a stored procedure and loading it back as a path to a file on
 * disk, writing each input to a fresh temporary file; the tests use distinct resident ids.
 */
using System.IO;
using Xunit;

namespace NEGFotos.Tests
{
    public class GeneralTests
    {
        const string vProcedimiento = "GuardarFotoResidente";

        General vGeneral = new General();

        string CrearFoto(params byte[] pContenido)
        {
            string vRuta = Path.GetTempFileName();
            File.WriteAllBytes(vRuta, pContenido);
            return vRuta;
        }

        [Fact]
        public void LaFotoGuardadaSeCargaConLosMismosBytes()
        {
            vGeneral.GuardarImagenBBDD(CrearFoto(255, 216, 0, 7, 255, 217), vProcedimiento, 1);

            string vRuta = vGeneral.CargarImagen(1);

            Assert.Equal(new byte[] { 255, 216, 0, 7, 255, 217 }, File.ReadAllBytes(vRuta));
            // An id with no stored photo yields an empty string instead of a path.
            Assert.Equal("", vGeneral.CargarImagen(404));
        }

        [Fact]
        public void LaFotoYaEnDiscoSeSirveSinLeerLaBaseDeDatos()
        {
            vGeneral.GuardarImagenBBDD(CrearFoto(1, 2, 3), vProcedimiento, 2);
            string vRuta = vGeneral.CargarImagen(2);
            vGeneral.GuardarImagenBBDD(CrearFoto(4, 5, 6), vProcedimiento, 2);

            // A second save for id 2 does not change the result: the file already written is
            // returned with its first bytes.
            Assert.Equal(vRuta, vGeneral.CargarImagen(2));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(vRuta));
        }

        [Fact]
        public void LaCadenaSQLDadaSustituyeALaConsultaPorDefecto()
        {
            vGeneral.GuardarImagenBBDD(CrearFoto(1, 2, 3), vProcedimiento, 3);
            vGeneral.GuardarImagenBBDD(CrearFoto(9, 8), vProcedimiento, 3);

            // The given query reads resident 3's photo although id 4 is passed; the check expects
            // the bytes of the second save, 9 and 8.
            string vRuta = vGeneral.CargarImagen(4, "SELECT FOTO FROM RESFOTO WHERE idResidente= 3");

            Assert.Equal(new byte[] { 9, 8 }, File.ReadAllBytes(vRuta));
        }
    }
}
