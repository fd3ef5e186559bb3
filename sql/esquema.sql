CREATE TABLE RESFOTO
(
    idResidente int PRIMARY KEY,
    FOTO bytea
);

-- Guarda la foto de un residente, sustituyendo la que ya tuviera.
CREATE PROCEDURE GuardarFotoResidente(imagen bytea, idResidente int)
LANGUAGE sql
AS $$
    INSERT INTO RESFOTO (idResidente, FOTO) VALUES ($2, $1)
    ON CONFLICT (idResidente) DO UPDATE SET FOTO = EXCLUDED.FOTO;
$$;
