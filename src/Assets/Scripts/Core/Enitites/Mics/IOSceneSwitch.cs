using Core.Systems;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Enitites
{
    /// <summary>
    /// Path that links one scene to another
    /// </summary>
    public class IOSceneSwitch : IObject
    {
        /// <summary>
        /// The scene to switch to
        /// </summary>
        public InteractiveSystem targetScene;
        /// <summary>
        /// The spawn point of the main character.
        /// The main character should be within the radius of this spawn point.
        /// </summary>
        public Transform spawnPoint;
        
        List<IObject> parcels;

        public override void Init()
        {
            isStatic = true;
            parcels = new List<IObject>();
        }

        /// <summary>
        /// Sends an Entity to the targeted scene, This entity will be spawn at the targeted scene's spawn point.
        /// </summary>
        /// <param name="parcel">Entity object to send to the targeted Scene</param>
        public void SendParcel(IObject parcel)
        {
            // Parcels wait here until Switch, and a parcel added twice is moved twice.
            parcels.Add(parcel);
        }

        public void Switch()
        {
            Stub.LogEvent("Switch Scene", "Scene", targetScene.name);
            SceneManager.SetScene(targetScene);

            foreach (IObject parcel in parcels)
            {
                parcel.transform.SetParent(targetScene.transform);

                Vector2 pos = spawnPoint.position;
                // Random.Range with ints excludes the maximum, so the x offset is -2, -1 or 0,
                // while y is any float from -2 to 2.
                pos.x += Random.Range(-2, 1);
                pos.y += Random.Range(-2f, 2f);

                parcel.Position = pos;
                // GetComponentsInChildren includes the parcel itself, so the parcel and every
                // entity below it are reset.
                SetISystemRecursively(parcel);
                parcel.OnReleased();
            }

            // The list is cleared so the next switch does not resend the same parcels.
            parcels.Clear();
        }

        void SetISystemRecursively(IEntity iEntity)
        {
            foreach(IEntity child in iEntity.GetComponentsInChildren<IEntity>())
            {
                child.SetISystem();
            }
        }
    }
}
