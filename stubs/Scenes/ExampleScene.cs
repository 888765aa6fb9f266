// Stand-in for the example scripts' Unity scene and prefabs: pools, spawners, a scroll view over the main camera, a greyed image.
using System.Runtime.CompilerServices;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class ExampleScene
{
	[ModuleInitializer]
	internal static void register()
	{
		Player.scenes["examples"] = examples;
		Player.prefabBuilders["Examples/particle"] = () => particle(1.5f);
		Player.prefabBuilders["Examples/waitParticle"] = () => particle(4f);
		Player.prefabBuilders["Examples/audio"] = () => { GameObject g = root("audio"); add<AudioSource>(g); return g; };
		Player.prefabBuilders["Examples/music"] = () => { GameObject g = root("music"); add<AudioSource>(g).loop = true; add<OnSpawnedExample>(g); return g; };
	}

	static GameObject particle(float duration)
	{
		GameObject g = root("particle");
		add<ParticleSystem>(g).duration = duration;
		add<OnSpawnedExample>(g);
		return g;
	}

	static void examples()
	{
		GameObject cam = root("Main Camera");
		add<Camera>(cam);
		cam.transform.position = new Vector3(0, 0, -10);

		GameObject shapes = root("Shapes");
		add<OnCreatedDelegateExample>(shapes);
		add<SpawnPool>(shapes).poolName = "Shapes";

		GameObject particles = root("Particles");
		add<SpawnPool>(particles).poolName = "Particles";
		ReallySimpleParticleSpawner spawner = add<ReallySimpleParticleSpawner>(particles);
		spawner.poolName = "Particles";
		spawner.prefab = Resources.Load<ParticleSystem>("Examples/particle");
		ParticleWaitTest wait = add<ParticleWaitTest>(particles);
		wait.particlesPoolName = "Particles";
		wait.particleSystemPrefab = Resources.Load<ParticleSystem>("Examples/waitParticle");

		GameObject audio = root("Audio");
		add<SpawnPool>(audio).poolName = "Audio";
		ReallySimpleAudioSpawner sounds = add<ReallySimpleAudioSpawner>(audio);
		sounds.prefab = Resources.Load<AudioSource>("Examples/audio");
		sounds.musicPrefab = Resources.Load<AudioSource>("Examples/music");

		GameObject scroll = root("ScrollView");
		add<ScrollRect>(scroll).content = (RectTransform)child(scroll, "Content").transform;
		add<DropCameraScroll>(scroll);

		GameObject grey = root("testGrey");
		image(grey, "Image");
		add<testGrey>(grey);

		activate(cam, shapes, particles, audio, scroll, grey);
	}
}
