namespace VeltaZa.Exporter
{
}
