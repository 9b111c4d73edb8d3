namespace EasyFirma.Dal
{
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Xml.Serialization;
    
    public class DalHelpers
    {
        public static string MakeName(string pText, int? pNummer, DateTime pDateTime)
        {
            try
            {
                if (pText == null)
                {
                    return string.Empty;
                }
                else if (pText.Contains("{2"))
                {
                    return string.Format(pText, pNummer ?? 0, pDateTime, pDateTime);
                }
                else if (pText.Contains("{0") && pText.Contains("{1"))
                {
                    return string.Format(pText, pNummer ?? 0, pDateTime.Month);
                }
                else if (pText.Contains("{0"))
                {
                    return string.Format(pText, pNummer ?? 0);
                }
            }
            catch
            {
                return pText;
            }
           
            return pText + pNummer;
        }

        public static void Save(DalContainer pCtx)
        {
            try
            {
                pCtx.SaveChanges();
            }
            catch(System.Data.OptimisticConcurrencyException ocex)
            {
                var r = System.Windows.MessageBox.Show(Restext.GlobalResources.SaveOptimisticConcurrencyMsg, "OptimisticConcurrencyException", System.Windows.MessageBoxButton.YesNo);
                if(r == System.Windows.MessageBoxResult.Yes)
                {
                    foreach(var item in ocex.StateEntries)
                    {
                        if(item.Entity != null)
                         pCtx.ObjectStateManager.ChangeObjectState(item.Entity, System.Data.EntityState.Added);
                    }
                }
                else
                {
                    foreach(var item in ocex.StateEntries)
                    {
                        pCtx.Refresh(System.Data.Objects.RefreshMode.StoreWins,item.Entity);
                    }
                }
                pCtx.SaveChanges();
            }
        }
    }
}
