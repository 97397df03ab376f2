/*
 * Creates a flat grid of chunks, fills them with terrain from layered Perlin height fields, and
 * then rebuilds the chunks one per frame while reporting progress. Start creates the grid once and
 * starts generation, and pressing G regenerates the noise into the same chunks. The coroutine
 * fills every chunk's block array first, then updates the chunks one per frame, counting each one
 * toward curLoadValue and setting isLoaded at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateNoise : MonoBehaviour
{
    public static GenerateNoise _inter;
    public static bool isLoaded;

    private float _curLoadValue;

    public List<NoiseField> noiseFields;

    private List<Vector3> chunks;

    public int chunksX = 5;
    public int chunksZ = 5;

    public static GenerateNoise inter
    {
        get { return _inter; }
    }

    /// <summary>
    /// Fraction of the chunks updated so far; with 25 chunks and 10 updated, it reads 0.4.
    /// </summary>
    public float curLoadValue
    {
        get { return (_curLoadValue / chunks.Count); }
    }

    // Use this for initialization
    void Awake()
    {
        _inter = this;
    }

    void Start()
    {
        isLoaded = false;
        _curLoadValue = 0;
        chunks = new List<Vector3>();
        SpawnChunks();
        StartCoroutine(ShowMeTheNoise());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // Stopping the running coroutines first keeps an earlier pass from counting progress
            // or setting isLoaded alongside the new pass.
            StopAllCoroutines();
            isLoaded = false;
            _curLoadValue = 0;
            StartCoroutine(ShowMeTheNoise());
        }
    }

    IEnumerator ShowMeTheNoise()
    {
        yield return null;
        GenerateNoiseForChunks();
        yield return null;
        StartCoroutine(UpdateChunks());
    }

    void SpawnChunks()
    {
        for (int xPos = 0; xPos < chunksX; xPos++)
        {
            for (int zPos = 0; zPos < chunksZ; zPos++)
            {
                Vector3 pos = new Vector3(xPos, 0, zPos) * Chunk.chunkSize;
                World.CreateChunk(pos);
                chunks.Add(pos);
            }
        }
    }

    void GenerateNoiseForChunks()
    {
        for (int c = 0; c < chunks.Count; c++)
        {
            Chunk curChunk = World.GetChunk(chunks[c]);
            curChunk.SetBlockArray(GetChunkNoise(chunks[c]));
        }
    }

    IEnumerator UpdateChunks()
    {
        foreach (Vector3 p in chunks)
        {
            World.GetChunk(p).UpdateChunk();
            yield return null;
            _curLoadValue++;
        }
        isLoaded = true;
    }

    /// <summary>
    /// In each column, the field with the highest value decides both the height and the block. A
    /// later field that only ties the current maximum does not take over. If every field gives 0,
    /// the column stays all air.
    /// </summary>
    Block[,,] GetChunkNoise(Vector3 chunkPos)
    {
        Block[,,] noiseMap = new Block[Chunk.chunkSize, Chunk.chunkSize, Chunk.chunkSize];

        for (int xPos = 0; xPos < Chunk.chunkSize; xPos++)
        {
            for (int zPos = 0; zPos < Chunk.chunkSize; zPos++)
            {
                float value = 0;
                int blockIndex = 0;
                NoiseField field = null;
                foreach (NoiseField nField in noiseFields)
                {
                    float oldValue = value;
                    // Only the chunk's x and z are added, so noise is sampled in world columns and
                    // lines up across neighbouring chunks.
                    value = Mathf.Max(value, nField.GetValue(chunkPos.x + xPos, chunkPos.z + zPos));
                    if (value != oldValue)
                    {
                        blockIndex = nField.blockIndex;
                        field = nField;
                    }
                }

                for (int yPos = 0; yPos < Chunk.chunkSize; yPos++)
                {
                    // The value is a fraction of the chunk height; for example, a chunk size of 16
                    // and a value of 0.5 fill rows 0 to 7, and row 7 takes the top block.
                    if (yPos < Mathf.RoundToInt(Chunk.chunkSize * value))
                    {
                        noiseMap[xPos, yPos, zPos] = BlockList.inter.GetBlock(blockIndex);
                        // If the rounded height exceeds the chunk size, no row equals the height
                        // minus one, so that column gets no top block.
                        if (field != null && field.haveTopBlock && yPos == (Mathf.RoundToInt(Chunk.chunkSize * value) - 1))
                        {
                            noiseMap[xPos, yPos, zPos] = BlockList.inter.GetBlock(field.topBlockIndex);
                        }

                    }
                    else
                    {
                        noiseMap[xPos, yPos, zPos] = Block.air;
                    }
                }
            }
        }
        return noiseMap;
    }
}

[System.Serializable]
public class NoiseField
{
    public float noiseScaleX = .1f;
    public float noiseScaleY = .1f;

    public float noiseOffsetX = 0;
    public float noiseOffsetY = 0;

    public float maxHeight = 16;
    public int blockIndex = 1;

    public bool haveTopBlock;
    public int topBlockIndex;

    public float GetValue(float x, float y)
    {
        // Offsets shift the sample point before scaling, and the Perlin result is multiplied by
        // maxHeight over the chunk size, giving a height as a fraction of one chunk.
        float _x = (x + noiseOffsetX) * noiseScaleX;
        float _y = (y + noiseOffsetY) * noiseScaleY;
        float v = Mathf.PerlinNoise(_x, _y);
        float max = (maxHeight / Chunk.chunkSize);
        return v * max;
    }
}
