// Stand-in for the Cinemachine package: a virtual camera with one framing transposer. In
// LateUpdate it places the main camera so that Follow stands at m_ScreenX of the view's width.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineComponentBase
    {
    }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public float m_ScreenX = 0.5f;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        readonly CinemachineComponentBase[] pipeline = { new CinemachineFramingTransposer() };

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => pipeline.OfType<T>().FirstOrDefault();

        void LateUpdate()
        {
            var camera = Camera.main;
            if (Follow == null || camera == null) return;
            var screenX = GetCinemachineComponent<CinemachineFramingTransposer>().m_ScreenX;
            var place = new Vector3(Follow.position.x + (0.5f - screenX) * camera.worldWidth, Follow.position.y, camera.transform.position.z);
            transform.position = place;
            camera.transform.position = place;
        }
    }
}
