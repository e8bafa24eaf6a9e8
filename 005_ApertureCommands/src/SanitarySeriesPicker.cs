/*
 * Menu group that clears its entries on each mouse-down and rebuilds them from the series in the
 * custom sanitary database, adding one AddSanitarySeriesCommand per series, titled with the series
 * name.
 */
using System;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands;

public class SanitarySeriesPicker : EntryGroup
{
    public override void OnMouseDown(Priteza.Framework.UI.PritezaView view, Point2D location, object tag)
    {
		base.OnMouseDown(view, location, tag);
		Clear();
		LoadSeries();
    }

    public void LoadSeries()
    {
		foreach (ISanitarySeries item in ((ISanitaryDatabase)new SaniDatabase(SaniDBManager.Instance.GetManufacturerDBManager(Priteza.Datamodel.Sani.SaniDBInfo.CUSTOM_DATABASE_ID.ToUpper()).DBInfo)).GetSeries(true))
		{
			AddSanitarySeriesCommand value = new AddSanitarySeriesCommand(item.Name, item);
			Add(value);
		}
    }
}
