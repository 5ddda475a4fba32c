/*
 * Refreshes an SAP MM description from the material data linked to its spare part. When the part
 * is matched and has a material description, that text becomes both the main-bulk and the edited
 * description. Otherwise subscribers are asked, through their Update call, whether to go on. They
 * answer by calling Continue or Stop before Update returns, and that answer decides whether the
 * stored main-bulk description is cleared.
 */
using Espir_Properties.Objects;
using System;
using System.Collections.Generic;

namespace Espir_Properties.SAPMMDescriptions
{
    public class SAPMMDescriptionSynchronizer : ISynchronizer, ISynchronizationPublisher
    {
        private readonly SAPMMDescription sapMMDescription;
        private readonly IDatabase database;
        private readonly List<ISynchronizationSubscriber> subscribers;
        private MainBulk mainBulk;
        private bool isSAPMatched;
        /// <summary>
        /// Not reset between calls to Synchronize: if no subscriber calls Continue or Stop, the
        /// previous answer applies. It starts false.
        /// </summary>
        private bool allowContinue;
        private bool wasContinued = false;
      
        public SAPMMDescriptionSynchronizer(SAPMMDescription sapMMDescription, IDatabase database)
        {
            this.sapMMDescription = sapMMDescription;
            this.database = database;
            subscribers = new List<ISynchronizationSubscriber>();
        }

        public bool WasContinued
        {
            get
            {
                return this.wasContinued;
            }
        }

        public void Synchronize()
        {
            LoadMainBulkData();
            // Captured before anything changes the description, so it reflects the value as
            // stored.
            bool existingMainBulkDataInSpareSpirEquip = !string.IsNullOrEmpty(sapMMDescription.MainBulkDescription);

            if (isSAPMatched && this.mainBulk != null && !string.IsNullOrEmpty(mainBulk.MaterialDescription))
            {
                sapMMDescription.WasSyncedOn = DateTime.Now;
                sapMMDescription.MainBulkDescription = mainBulk.MaterialDescription;
                sapMMDescription.EditedDescription = sapMMDescription.MainBulkDescription;
                sapMMDescription.TruncatedDescription = string.Empty;
            }
            else
            {
                // With no description stored, clearing changes nothing, so it goes ahead without
                // asking subscribers.
                if (existingMainBulkDataInSpareSpirEquip)
                {
                    UpdateSubscribers();
                }
                else
                {
                    allowContinue = true;
                }

                // WasContinued is updated only on this path; after a successful match it keeps its
                // previous value.
                wasContinued = false;

                if (allowContinue)
                {
                    sapMMDescription.MainBulkDescription = string.Empty;
                    wasContinued = true;
                }
            }
        }

        public void Continue()
        {
            allowContinue = true;
        }

        public void Stop()
        {
            allowContinue = false;
        }

        public void Subscribe(ISynchronizationSubscriber subscriber)
        {
            if (subscriber == null)
            {
                return;
            }

            subscribers.Add(subscriber);
        }

        public void Unsubscribe(ISynchronizationSubscriber subscriber)
        {
            if (subscriber == null)
            {
                return;
            }

            subscribers.Remove(subscriber);
        }

        public void UpdateSubscribers()
        {
            foreach (var subscriber in subscribers)
            {
                subscriber.Update(this);
            }
        }

        private void LoadMainBulkData()
        {
            var mainBulkDataLoader = new MainBulkDataLoader(database, sapMMDescription.SparePartId);
            this.isSAPMatched = mainBulkDataLoader.HasSAPMMArtNo();
            this.mainBulk = mainBulkDataLoader.Load();
        }
    }
}
