namespace Priteza.Framework.Sanitary.IDM
{
}
