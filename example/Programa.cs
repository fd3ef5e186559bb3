using System;

namespace Ejemplo
{
    // Hace la parte del programa que llama: guarda la foto FICHERO del residente ID y la vuelve a cargar.
    static class Programa
    {
        static void Main(string[] pArgumentos)
        {
            int vIdResidente = int.Parse(pArgumentos[1]);
            NEGFotos.General vFotos = new NEGFotos.General();
            vFotos.GuardarImagenBBDD(pArgumentos[0], "GuardarFotoResidente", vIdResidente);
            Console.WriteLine(vFotos.CargarImagen(vIdResidente));
        }
    }
}
