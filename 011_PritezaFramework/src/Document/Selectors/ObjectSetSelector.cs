using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.Document.Selectors
{
    /// <summary>
    /// OBJECTSETS
    /// Selezionatore per gli insiemi di oggetti sanitari
    ///
    /// </summary>
    public sealed class ObjectSetSelector
    {
        /// <summary>
        /// Created lazily on first access without locking, so the shared instance assumes access
        /// from the UI thread only.
        /// </summary>
        private static ObjectSetSelector instance;

        /// <summary>
        /// Ottiene l'oggetto utilizzato come singleton per le selezioni.
        /// Utilizzando un singleton si possono mantenere le selezioni anche nell'arco di multipli documenti, 
        /// utile in ambienti multidocumento come quello di PriteZaPlan.
        /// </summary>
        public static ObjectSetSelector Instance
        {
            get { return instance ?? (instance = new ObjectSetSelector()); }
        }

        /// <summary>
        /// The constructor is public, so callers can still create separate instances that do not
        /// share state with Instance.
        /// </summary>
        public ObjectSetSelector()
        {
            // The three set lists start empty rather than null, so Find, Next and Previous can run
            // before any database is chosen.
            SanitarySets = new List<SanitarySet>();
            ArmatureSets = new List<ArmatureSet>();
            AccessorySets = new List<AccessorySet>();
        }

        /// <summary>
        /// Turns on the support for global search in brand directories.
        /// This is a PriteZaPlan only feature.
        /// </summary>
        public bool UseAllBrands { get; set; }

        #region SANITARY SETS

        private List<string> sanitaryDatabases;
        private string currentSanitaryDatabase;
        private SanitarySet currentSanitarySet;
        private SanitarySet defaultSanitarySet;

        /// <summary>
        /// Ottiene l'elenco dei database sanitari disponibili.
        /// </summary>
        public List<string> SanitaryDatabases
        {
            // Loaded on first read and cached; it stays stale until InvalidateSanitaryDatabases
            // clears it.
            get { return this.sanitaryDatabases ?? (this.sanitaryDatabases = this.LoadSanitaryDatabases()); }
        }

        /// <summary>
        /// Invalidates the list of databases, so that next call to <see cref="SanitaryDatabases"/> will reload it from scratch.
        /// </summary>
        public void InvalidateSanitaryDatabases()
        {
            this.sanitaryDatabases = null;
        }

        private List<string> LoadSanitaryDatabases()
        {
            return ObjectsetsManager.Instance.LoadDatabasesList("sanitary");
        }

        /// <summary>
        /// Ottiene o imposta il nome del database corrente (che determina l'elenco dei set disponibili).
        /// </summary>
        public string CurrentSanitaryDatabase
        {
            get { return this.currentSanitaryDatabase; }
            set
            {
                // Assigning the same name again does nothing, so the set list is not reloaded and
                // no event fires.
                if (value == this.currentSanitaryDatabase)
                {
                    return;
                }

                this.currentSanitaryDatabase = value;
                // The sets must be loaded before the event is raised, so that handlers see the new
                // SanitarySets and the new current set.
                this.LoadSanitarySets();
                this.RaiseSanitaryDatabaseChanged();
            }
        }

        /// <summary>
        /// Ottiene l'elenco dei set sanitari disponibili per il <see cref="CurrentSanitaryDatabase">database selezionato</see>.
        /// </summary>
        public List<SanitarySet> SanitarySets { get; private set; }

        private void LoadSanitarySets()
        {
            var time = DateTime.Now;
            // Replaces the list object, so references held to the old SanitarySets list no longer
            // reflect the selector.
            this.SanitarySets = ObjectsetsManager.Instance.GetSetsForDatabase<SanitarySet>(this.CurrentSanitaryDatabase, SanitaryCategoryTypes.Sanitary, this.UseAllBrands);
            // The elapsed time is measured but never read.
            var elapsed = DateTime.Now - time;

            // seleziona il primo set disponibile
            this.CurrentSanitarySet = this.SanitarySets.Count > 0 ? this.SanitarySets[0] : null;
        }

        /// <summary>
        /// Event that fires when you change database.
        /// </summary>
        public event EventHandler SanitaryDatabaseChanged;

        private void RaiseSanitaryDatabaseChanged()
        {
            if (this.SanitaryDatabaseChanged == null)
            {
                return;
            }

            // The sender is null, so handlers cannot tell which selector raised the event.
            this.SanitaryDatabaseChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Ottiene o imposta l'insieme di oggetti sanitari corrente.
        /// Setting dispara l'evento <see cref="SanitarySetChanged"/>
        /// </summary>
        public SanitarySet CurrentSanitarySet
        {
            get { return this.currentSanitarySet; }
            private set
            {
                // Compared by reference, not by DBName and Name, so an equal set loaded again as a
                // new object still counts as a change.
                if (ReferenceEquals(value, this.currentSanitarySet))
                {
                    return;
                }

                this.currentSanitarySet = value;

                        // Removes the objects which have no database
                        RemoveObjectsWithoutDatabase(this.currentSanitarySet);

                        // Objects without a database are stripped before subscribers are notified,
                        // so handlers always see the pruned set.
                        if (this.SanitarySetChanged != null)
                        {
                            this.SanitarySetChanged(value);
                        }
                    }
        }

        public delegate void SanitarySetChangeHandler(SanitarySet set);
        /// <summary>
        /// Fires when <see cref="CurrentSanitarySet"/> is changed.
        /// </summary>
        public event SanitarySetChangeHandler SanitarySetChanged;


        /// <summary>
        /// Ottiene o imposta l'insieme che viene impostato come "predefinito" all'avvio dell'applicazione e in fase di reset.
        /// </summary>
        public SanitarySet DefaultSanitarySet
        {
            get
            {
                // Resolved lazily from the user settings; if the saved names are empty or no set
                // matches, the getter returns null and retries on every read.
                if (this.defaultSanitarySet == null)
                {
                    var brandName = Get.PritezaSettings.CurrentUserSettings.DefaultSanitarySetBrandName;
                    var setName = Get.PritezaSettings.CurrentUserSettings.DefaultSanitarySetName;
                    if (!string.IsNullOrEmpty(brandName) && !string.IsNullOrEmpty(setName))
                    {
                        this.defaultSanitarySet = ObjectsetsManager.GetSet(brandName, setName, SanitaryCategoryTypes.Sanitary) as SanitarySet;

                        // se lo scambiatore non è sulle doccia, lo metto alla fine della lista
                        if (this.defaultSanitarySet != null && this.defaultSanitarySet.GetObjectOfType(SanitarySubCategoryTypes.Shower) == null)
                        {
                            foreach (var group in this.defaultSanitarySet.TypeGroups)
                            {
                                if (group.Type == SanitarySubCategoryTypes.Radiator)
                                {
                                    var defaultSanitary = SanitaryDatabaseManager.Instance.GetSanitaryObject("PriteZa_Bathroom", "1188");
                                    if (defaultSanitary != null)
                                    {
                                        // This mutates the cached set, and it happens once only
                                        // because the result is then cached.
                                        @group.Add(defaultSanitary);
                                    }
                                }
                            }
                        }
                    }
                }

                return this.defaultSanitarySet;
            }

            set
            {
                this.defaultSanitarySet = value;
                // A null value is stored as empty names, so the getter later finds nothing and
                // returns null.
                Get.PritezaSettings.CurrentUserSettings.DefaultSanitarySetBrandName = value?.DBName ?? string.Empty;
                Get.PritezaSettings.CurrentUserSettings.DefaultSanitarySetName = value?.Name ?? string.Empty;

                // Pruning runs after the settings are saved; a null value is ignored by
                // RemoveObjectsWithoutDatabase.
                RemoveObjectsWithoutDatabase(this.defaultSanitarySet);
            }
        }

        /// <summary>
        /// Ottiene il set sanitario identificato dai nomi. Il risultato può essere null.
        /// </summary>
        /// <returns></returns>
        public static SanitarySet GetSanitarySetByName(string dbName, string setName)
        {
            return ObjectsetsManager.GetSet(dbName, setName, SanitaryCategoryTypes.Sanitary) as SanitarySet;
        }

        /// <summary>
        /// Passa al precedente Insieme di oggetti sanitari.
        /// </summary>
        public void PrevSaniSet()
        {
            if (this.CurrentSanitarySet == null)
            {
                return;
            }

            // Without a current database the list may not match the set, so the set's own database
            // is loaded first. That reload also resets CurrentSanitarySet to the first set, so
            // stepping starts from the set that was current before the reload.
            var current = this.CurrentSanitarySet;
            if (this.currentSanitaryDatabase == null)
            {
                this.CurrentSanitaryDatabase = this.CurrentSanitarySet.DBName;
            }

            // Wraps around: going back from the first set selects the last one.
            this.CurrentSanitarySet = Previous(current, this.SanitarySets);
        }

        /// <summary>
        /// Passa al prossimo Insieme di oggetti sanitari.
        /// </summary>
        public void NextSaniSet()
        {
            if (this.CurrentSanitarySet == null)
            {
                return;
            }

            var current = this.CurrentSanitarySet;
            if (this.currentSanitaryDatabase == null)
            {
                this.CurrentSanitaryDatabase = this.CurrentSanitarySet.DBName;
            }

            // Wraps around: going forward from the last set selects the first one.
            this.CurrentSanitarySet = Next(current, this.SanitarySets);
        }

        private int FindSanitarySet(SanitarySet set)
        {
            return Find(set, this.SanitarySets);
        }

        private int FindArmatureSet(ArmatureSet set)
        {
            return Find(set, this.ArmatureSets);
        }

        /// <summary>
        /// Matches by DBName and Name rather than by reference, so a fresh copy of a listed set is
        /// found. The set must not be null; returns -1 when there is no match.
        /// </summary>
        private int Find<T>(T set, List<T> list) where T : ObjectSet
        {
            for (int i = 0; i < list.Count; i++)
            {
                var s = list[i];
                if (set.DBName == s.DBName && set.Name == s.Name)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Imposta il SanitarySet da CurrentSanitarySet selezionando esplicitamente l'insieme passato come parametro
        /// ed aggiungendolo all'elenco dei set riconosciuti dall'applicazione.
        /// </summary>
        /// <param name="saniSet">Insieme da impostare come predefinito.</param>
        public void SetCurrentSanitarySetExplicitly(SanitarySet saniSet)
        {
            // This goes through the property setter, so objects without a database are removed and
            // SanitarySetChanged fires, unless the same instance is already current.
            this.CurrentSanitarySet = saniSet;
            // The set is appended only when no set with the same DBName and Name is listed, which
            // keeps the list free of duplicates.
            if (this.FindSanitarySet(saniSet) < 0)
            {
                this.SanitarySets.Add(saniSet);
            }
        }

        /// <summary>
        /// Imposta il SanitarySetche si voleva inserire compreso l'elenco dei set sanitary.
        /// </summary>
        /// <param name="saniSet">Insieme da impostare come predefinito.</param>
        public void SetCurrentSanitarySetWithoutRemoving(SanitarySet saniSet)
        {
            // The backing field is written directly to bypass the pruning in the setter; the event
            // still fires, even when the set is unchanged.
            this.currentSanitarySet = saniSet;

            if (this.SanitarySetChanged != null)
            {
                this.SanitarySetChanged(saniSet);
            }

            // Added without checking, so calling this repeatedly puts duplicates into
            // SanitarySets.
            this.SanitarySets.Add(saniSet);
        }

        /// <summary>
        /// Imposta il SanitarySet da CurrentSanitarySet selezionando esplicitamente l'insieme passato come parametro,
        /// ed aggiungendolo all'elenco dei set riconosciuti dall'applicazione; l'evento <see cref="SanitarySetChanged"/>
        /// viene disparato solo se richiesto.
        /// </summary>
        /// <param name="saniSet">Insieme da impostare come predefinito.</param>
        public void SetCurrentSanitarySetSilent(SanitarySet saniSet, bool raiseChangedEvent)
        {
            // Skips both pruning and the reference check; the event fires only when
            // raiseChangedEvent is true.
            this.currentSanitarySet = saniSet;
            if (raiseChangedEvent && this.SanitarySetChanged != null)
            {
                this.SanitarySetChanged(saniSet);
            }

            if (this.FindSanitarySet(saniSet) < 0)
            {
                this.SanitarySets.Add(saniSet);
            }
        }


        /// <summary>
        /// Armature counterpart of SetCurrentSanitarySetSilent: no pruning, optional event, and the
        /// set is added only when no set with the same names is listed.
        /// </summary>
        public void SetCurrentArmatureSetSilent(ArmatureSet set, bool raiseChangedEvent)
        {
            this.currentArmatureSet = set;
            if (raiseChangedEvent && this.ArmatureSetChanged != null)
            {
                this.ArmatureSetChanged(set);
            }

            if (this.FindArmatureSet(set) < 0)
            {
                this.ArmatureSets.Add(set);
            }
        }

        /// <summary>
        /// Accessory counterpart of SetCurrentSanitarySetSilent, with the same rules.
        /// </summary>
        public void SetCurrentAccessorySetSilent(AccessorySet set, bool raiseChangedEvent)
        {
            this.currentAccessorySet = set;
            if (raiseChangedEvent)
            {
                this.AccessorySetChanged?.Invoke(set);
            }

            if (this.Find(set, this.AccessorySets) < 0)
            {
                this.AccessorySets.Add(set);
            }
        }

        /// <summary>
        /// Static and tolerant of null; each type group removes its own objects that have no
        /// database.
        /// </summary>
        private static void RemoveObjectsWithoutDatabase(ObjectSet set)
        {
            if (set == null)
            {
                return;
            }

            foreach (TypeGroup tg in set.TypeGroups)
            {
                tg.RemoveObjectsWithoutDatabase();
            }
        }
        #endregion

        #region ARMATURE

        private List<string> armatureDatabases;
        private string currentArmatureDatabase;
        private ArmatureSet currentArmatureSet;
        private ArmatureSet defaultArmatureSet;

        
        public List<string> ArmatureDatabases
        {
            // Cached on first read, like SanitaryDatabases.
            get { return this.armatureDatabases ?? (this.armatureDatabases = this.LoadArmatureDatabases()); }
        }

        private List<string> LoadArmatureDatabases()
        {
            return ObjectsetsManager.Instance.LoadDatabasesList("armature");
        }

        /// <summary>
        /// Invalidates the list of databases, so that the next call to <see cref="ArmatureDatabases"/> will reload it.
        /// </summary>
        public void InvalidateArmatureDatabases()
        {
            this.armatureDatabases = null;
        }

        public string CurrentArmatureDatabase
        {
            get { return this.currentArmatureDatabase; }
            set
            {
                // An unchanged name skips both the reload and the event.
                if (value == this.currentArmatureDatabase)
                {
                    return;
                }

                this.currentArmatureDatabase = value;
                this.LoadArmatureSets();
                this.RaiseArmatureDatabaseChanged();
            }
        }

        public List<ArmatureSet> ArmatureSets { get; private set; }


        private void LoadArmatureSets()
        {
            // Replaces the list object, and the first set becomes current, or null when the list
            // is empty.
            this.ArmatureSets = ObjectsetsManager.Instance.GetSetsForDatabase<ArmatureSet>(this.CurrentArmatureDatabase, SanitaryCategoryTypes.Armature, this.UseAllBrands);

            // seleziona il primo set disponibile
            this.CurrentArmatureSet = this.ArmatureSets.Count > 0 ? this.ArmatureSets[0] : null;
        }

        public event EventHandler ArmatureDatabaseChanged;

        private void RaiseArmatureDatabaseChanged()
        {
            if (this.ArmatureDatabaseChanged != null)
            {
                this.ArmatureDatabaseChanged(null, EventArgs.Empty);
            }
        }

        public ArmatureSet CurrentArmatureSet
        {
            get { return this.currentArmatureSet; }
            private set
            {
                // Compared by reference, as for the sanitary sets.
                if (ReferenceEquals(value, this.currentArmatureSet))
                {
                    return;
                }

                this.currentArmatureSet = value;

                // rimuove gli oggetti privi di database
                RemoveObjectsWithoutDatabase(this.currentArmatureSet);

                if (this.ArmatureSetChanged != null)
                {
                    this.ArmatureSetChanged(value);
                }
            }
        }

        public delegate void ArmatureSetChangeHandler(ArmatureSet set);
        public event ArmatureSetChangeHandler ArmatureSetChanged;

        /// <summary>
        /// Ottiene o imposta l'insieme che viene impostato come "predefinito" all'avvio dell'applicazione e in fase di reset.
        /// </summary>
        public ArmatureSet DefaultArmatureSet
        {
            get
            {
                // Unlike the sanitary default, the loaded set is not adjusted; when nothing is
                // found the lookup is retried on each read.
                if (this.defaultArmatureSet == null)
                {
                    var brandName = Get.PritezaSettings.CurrentUserSettings.DefaultArmatureSetBrandName;
                    var setName = Get.PritezaSettings.CurrentUserSettings.DefaultArmatureSetName;
                    if (!string.IsNullOrEmpty(brandName) && !string.IsNullOrEmpty(setName))
                    {
                        this.defaultArmatureSet = ObjectsetsManager.GetSet(brandName, setName, SanitaryCategoryTypes.Armature) as ArmatureSet;
                    }
                }

                return this.defaultArmatureSet;
            }

            set
            {
                this.defaultArmatureSet = value;
                Get.PritezaSettings.CurrentUserSettings.DefaultArmatureSetBrandName = value?.DBName ?? string.Empty;
                Get.PritezaSettings.CurrentUserSettings.DefaultArmatureSetName = value?.Name ?? string.Empty;
                RemoveObjectsWithoutDatabase(this.defaultArmatureSet);
            }
        }

        /// <summary>
        /// Ottiene l'insieme di rubinetteria dato il nome dell'insieme e del database di provenienza
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="setName"></param>
        /// <returns></returns>
        public static ArmatureSet GetArmatureSetByName(string dbName, string setName)
        {
            return ObjectsetsManager.GetSet(dbName, setName, SanitaryCategoryTypes.Armature) as ArmatureSet;
        }


        public void NextArmatureSet()
        {
            if (this.CurrentArmatureSet == null)
            {
                return;
            }
            // Loads the set's own database when none is current; that reload resets the current
            // set to the first one, so stepping starts from the set kept before it.
            var current = this.CurrentArmatureSet;
            if (this.currentArmatureDatabase == null)
            {
                this.CurrentArmatureDatabase = this.CurrentArmatureSet.DBName;
            }

            this.CurrentArmatureSet = Next(current, this.ArmatureSets);
        }


        public void PrevArmatureSet()
        {
            if (this.CurrentArmatureSet == null)
            {
                return;
            }

            var current = this.CurrentArmatureSet;
            if (this.currentArmatureDatabase == null)
            {
                this.CurrentArmatureDatabase = this.CurrentArmatureSet.DBName;
            }

            this.CurrentArmatureSet = Previous(current, this.ArmatureSets);
        }

        /// <summary>
        /// Imposta esplicitamente l'insieme di rubinetteria corrente, allo stesso modo dei SanitarySet,
        /// aggiungendolo all'elenco dei set se non è già presente.
        /// </summary>
        /// <param name="armatureSet"></param>
        public void SetCurrentArmatureSetExplicitly(ArmatureSet armatureSet)
        {
            this.CurrentArmatureSet = armatureSet;
            // Appended only when no set with the same DBName and Name is already listed.
            if (this.FindArmatureSet(armatureSet) < 0)
            {
                this.ArmatureSets.Add(armatureSet);
            }
        }

        /// <summary>
        /// Imposta l'insieme senza rimuovere gli oggetti privi di database,
        /// notifica il cambiamento e aggiunge l'insieme all'elenco.
        /// </summary>
        /// <param name="armatureSet"></param>
        public void SetCurrentArmatureSetWithoutRemoving(ArmatureSet armatureSet)
        {
            this.currentArmatureSet = armatureSet;

            if (this.ArmatureSetChanged != null)
            {
                this.ArmatureSetChanged(armatureSet);
            }

            // Added without a duplicate check.
            this.ArmatureSets.Add(armatureSet);
        }

        #endregion

        #region ACCESSORIES
        private List<string> accessoryDatabases;
        private string currentAccessoryDatabase;
        private AccessorySet currentAccessorySet;
        private AccessorySet defaultAccessorySet;

        public List<string> AccessoryDatabases
        {
            // Cached on first read, like SanitaryDatabases.
            get { return this.accessoryDatabases ?? (this.accessoryDatabases = this.LoadAccessoryDatabases()); }
        }

        private List<string> LoadAccessoryDatabases()
        {
            return ObjectsetsManager.Instance.LoadDatabasesList("accessory");
        }

        /// <summary>
        /// Invalidates the list of databases, so that the next call to <see cref="AccessoryDatabases"/> will reload it.
        /// </summary>
        public void InvalidateAccessoryDatabases()
        {
            this.accessoryDatabases = null;
        }


        public string CurrentAccessoryDatabase
        {
            get { return this.currentAccessoryDatabase; }
            set
            {
                // An unchanged name skips both the reload and the event.
                if (value == this.currentAccessoryDatabase)
                {
                    return;
                }

                this.currentAccessoryDatabase = value;
                this.LoadAccessorySets();
                this.RaiseAccessoryDatabaseChanged();
            }
        }

        public List<AccessorySet> AccessorySets { get; private set; }

        /// <summary>
        /// Sets a specific accessory set as the current one and adds it to the list of sets if it is missing.
        /// </summary>
        public void SetCurrentAccessorySetExplicitly(AccessorySet accessorySet)
        {
            // Goes through the setter, so the set is pruned and AccessorySetChanged fires when the
            // set is a new instance.
            this.CurrentAccessorySet = accessorySet;
            if (this.Find(accessorySet, this.AccessorySets) < 0)
            {
                this.AccessorySets.Add(accessorySet);
            }
        }

        private void LoadAccessorySets()
        {
            // Replaces the list object, and the first set becomes current, or null when the list
            // is empty.
            this.AccessorySets = ObjectsetsManager.Instance.GetSetsForDatabase<AccessorySet>(this.CurrentAccessoryDatabase, SanitaryCategoryTypes.Accessory, this.UseAllBrands);

            // seleziona il primo set disponibile
            this.CurrentAccessorySet = this.AccessorySets.Count > 0 ? this.AccessorySets[0] : null;
        }

        public event EventHandler AccessoryDatabaseChanged;

        private void RaiseAccessoryDatabaseChanged()
        {
            this.AccessoryDatabaseChanged?.Invoke(null, EventArgs.Empty);
        }

        public AccessorySet CurrentAccessorySet
        {
            get { return this.currentAccessorySet; }
            private set
            {
                // Compared by reference, as for the sanitary sets.
                if (ReferenceEquals(value, this.currentAccessorySet))
                {
                    return;
                }

                this.currentAccessorySet = value;

                // rimuove gli oggetti privi di database
                RemoveObjectsWithoutDatabase(this.currentAccessorySet);

                // NOTIFICO
                this.AccessorySetChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Sets a specific accessory set as the current one without removing the objects that have no database,
        /// fires <see cref="AccessorySetChanged"/> and adds the set to the list of sets.
        /// </summary>
        /// <param name="accessorySet">The accessory set to remember.</param>
        public void SetCurrentAccessorySetWithoutRemoving(AccessorySet accessorySet)
        {
            // The field is written directly, so no pruning and no reference check apply; the event
            // always fires.
            this.currentAccessorySet = accessorySet;

            this.AccessorySetChanged?.Invoke(accessorySet);

            // Added without a duplicate check.
            this.AccessorySets.Add(accessorySet);
        }

        public delegate void AccessorySetChangeHandler(AccessorySet set);

        public event AccessorySetChangeHandler AccessorySetChanged;

        /// <summary>
        /// Ottiene o imposta l'insieme che viene impostato come "predefinito" all'avvio dell'applicazione e in fase di reset.
        /// </summary>
        public AccessorySet DefaultAccessorySet
        {
            get
            {
                // Resolved from the user settings only while the field is null; the saved names
                // must both be non-empty.
                if (this.defaultAccessorySet == null)
                {
                    var brandName = Get.PritezaSettings.CurrentUserSettings.DefaultAccessorySetBrandName;
                    var setName = Get.PritezaSettings.CurrentUserSettings.DefaultAccessorySetName;
                    if (!string.IsNullOrEmpty(brandName) && !string.IsNullOrEmpty(setName))
                    {
                        this.defaultAccessorySet = ObjectsetsManager.GetSet(brandName, setName, SanitaryCategoryTypes.Accessory) as AccessorySet;
                    }
                }

                return this.defaultAccessorySet;
            }

            set
            {
                this.defaultAccessorySet = value;
                // A null value is stored as empty names.
                Get.PritezaSettings.CurrentUserSettings.DefaultAccessorySetBrandName = value?.DBName ?? string.Empty;
                Get.PritezaSettings.CurrentUserSettings.DefaultAccessorySetName = value?.Name ?? string.Empty;
                RemoveObjectsWithoutDatabase(this.defaultAccessorySet);
            }
        }

        public void NextAccessorySet()
        {
            if (this.CurrentAccessorySet == null)
            {
                return;
            }

            // Loads the set's own database when none is current; that reload resets the current
            // set to the first one, so stepping starts from the set kept before it.
            var current = this.CurrentAccessorySet;
            if (this.currentAccessoryDatabase == null)
            {
                this.CurrentAccessoryDatabase = this.CurrentAccessorySet.DBName;
            }

            this.CurrentAccessorySet = Next(current, this.AccessorySets);
        }

        /// <summary>
        /// Returns the next item in the list.
        /// </summary>
        /// <param name="item">The current item; if it is not found, it is returned unchanged.</param>
        /// <param name="all">All the items in the list.</param>
        /// <typeparam name="T">The desired type of items.</typeparam>
        /// <returns>The item following <paramref name="item"/> in <paramref name="all"/>, matched by database name and set name.
        /// If there is no next item, the first one is returned.
        /// If there is no current item, null is returned.
        /// If all is null or empty, returns <paramref name="item"/>.
        /// </returns>
        private T Next<T>(T item, List<T> all) where T : ObjectSet
        {
            if (item == null)
            {
                return null;
            }

            if (all == null || all.Count == 0)
            {
                return item;
            }

            // Looked up by names, so an item that equals a listed set but is another instance
            // still advances.
            int i = this.Find(item, all);
            if (i == -1)
            {
                return item;
            }

            // Example with 3 sets: index 0 gives 1, and index 2 wraps to 0.
            if (i != all.Count - 1)
            {
                return all[i + 1];
            }

            return all[0];
        }

        /// <summary>
        /// Gets the previous item in the list.
        /// </summary>
        /// <param name="item">The current item; if it is not found, it is returned unchanged.</param>
        /// <param name="all">All the items in the list.</param>
        /// <typeparam name="T">The desired type of items.</typeparam>
        /// <returns>The item preceding <paramref name="item"/> in <paramref name="all"/>, matched by database name and set name.
        /// If there is no previous item, the last one is returned.
        /// If there is no current item, null is returned.
        /// If all is null or empty, returns <paramref name="item"/>.
        /// </returns>
        private T Previous<T>(T item, List<T> all) where T : ObjectSet
        {
            if (item == null)
            {
                return null;
            }

            if (all == null || all.Count == 0)
            {
                return item;
            }

            // Looked up by names, not by reference.
            int i = this.Find(item, all);
            if (i == -1)
            {
                return item;
            }

            // Example with 3 sets: index 0 wraps to 2, and index 2 gives 1.
            if (i == 0)
            {
                return all[all.Count - 1];
            }

            return all[i - 1];
        }

        public void PrevAccessorySet()
        {
            if (this.CurrentAccessorySet == null)
            {
                return;
            }

            // Loads the set's own database when none is current; that reload resets the current
            // set to the first one, so stepping starts from the set kept before it.
            var current = this.CurrentAccessorySet;
            if (this.currentAccessoryDatabase == null)
            {
                this.CurrentAccessoryDatabase = this.CurrentAccessorySet.DBName;
            }

            this.CurrentAccessorySet = Previous(current, this.AccessorySets);
        }

        /// <summary>
        /// Ottiene l'insieme di accessori identificato dal nome del database e del set. Il risultato può essere null.
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="setName"></param>
        public static AccessorySet GetAccessorySetByName(string dbName, string setName)
        {
            return ObjectsetsManager.GetSet(dbName, setName, SanitaryCategoryTypes.Accessory) as AccessorySet;
        }
        #endregion
    }
}
