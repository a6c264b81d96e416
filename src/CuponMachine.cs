/*
 * Generates batches of unique 15-character codes and writes each batch to a CSV file. LoadCupons
 * must run first to fill Cupons. CreateCupons then fills each batch by drawing codes from Create
 * until CheckReduplication finds no match in any list, and saves the batch under
 * Application.dataPath/Cupons. Each character comes from RandomIndex, which reads the shared
 * static random generator.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CuponMachine : MonoBehaviour {

    [System.Serializable]
    public class Cupon
    {
        public string CuponName;
        public int Max;
        public List<string> cuponlist = new List<string>();
        
    }

    public List<Cupon> Cupons = new List<Cupon>();

    static readonly System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	    
	}
    void Update () {
	
	}

    public void LoadCupons()
    {
        // Clearing first means repeated calls still leave exactly one batch of 30000.
        Cupons.Clear();
        Cupon tCupon = new Cupon();
        tCupon.CuponName = "ReservationTop10";
        tCupon.Max = 30000;
        Cupons.Add(tCupon);
    }
    void ClearAllCupon()
    {
        for (int i = 0; i < Cupons.Count; i++)
        {
            for (int j = 0; j < Cupons[i].cuponlist.Count; j++)
            {
                Cupons[i].cuponlist.Remove(Cupons[i].cuponlist[j]);
            }
            Cupons[i].cuponlist.Clear();
            Cupons.Remove(Cupons[i]);
        }
        Cupons.Clear();
    }

    void CreateCupon(int n)
    {
        string tCupon = string.Empty;
        for (int i = 0; i < Cupons[n].Max; i++)
        {
            // Retries until the code is absent from every batch, this one included. Each check
            // scans all lists, so later codes cost more.
            while (true)
            {
                tCupon = Create();
                if (CheckReduplication(tCupon))
                    break;
            }
            Cupons[n].cuponlist.Add(tCupon);
        } 
        
        
        string filename = "/Cupons/" + Cupons[n].CuponName + ".csv"; 
        string path = Application.dataPath+ filename;
        
        // CreateNew is the System.IO mode that refuses to replace an existing file.
        CSVParser.SaveFile(path, Cupons[n].cuponlist.ToArray(), FileMode.CreateNew);
    }
    public void CreateCupons()
    {
        for (int i = 0; i < Cupons.Count; i++)
        {
            CreateCupon(i);
        }
    }

    
    /// <summary>
    /// Returns true when data is new, and false as soon as any batch holds an equal string.
    /// </summary>
    bool CheckReduplication(string data)
    {
        for (int i = 0; i < Cupons.Count; i++)
        {
            for (int j = 0; j < Cupons[i].cuponlist.Count; j++)
            {
                if (string.Compare(data, Cupons[i].cuponlist[j] )==0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    int RandomIndex(int max)
    {
        byte[] bytes = new byte[4];
        // limit is the largest multiple of max that fits in a uint, so redrawing values at or
        // above it keeps the modulo below unbiased. For max 35, uint.MaxValue % 35 is 10, so limit
        // is 4294967285. max must be positive.
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
        uint value;
        do
        {
            rng.GetBytes(bytes);
            value = System.BitConverter.ToUInt32(bytes, 0);
        } while (value >= limit);
        return (int)(value % (uint)max);
    }

    string Create()
    {
        List<char> _data = new List<char>();

        _data.Add('A');
        _data.Add('B');
        _data.Add('C');
        _data.Add('D');
        _data.Add('E');
        _data.Add('F');
        _data.Add('G');
        _data.Add('H');
        _data.Add('I');
        _data.Add('J');
        _data.Add('K');
        _data.Add('L');
        _data.Add('M');
        _data.Add('N');
        _data.Add('O');
        _data.Add('P');
        _data.Add('Q');
        _data.Add('R');
        _data.Add('S');
        _data.Add('T');
        _data.Add('U');
        _data.Add('V');
        _data.Add('W');
        _data.Add('X');
        _data.Add('Y');
        _data.Add('Z');
        _data.Add('1');
        _data.Add('2');
        _data.Add('3');
        _data.Add('4');
        _data.Add('5');
        _data.Add('6');
        _data.Add('7');
        _data.Add('8');
        _data.Add('9');

        string makedata = string.Empty;
        // Five rounds of three picks give 15 characters from the 35 in _data. Picks are
        // independent, so a character may repeat.
        for (int i = 0; i < 5; i++)
        {
            int RandNum = 0;

            RandNum = RandomIndex(_data.Count);
            makedata += _data[RandNum];
            RandNum = RandomIndex(_data.Count);
            makedata += _data[RandNum];
            RandNum = RandomIndex(_data.Count);
            makedata += _data[RandNum];
        }

        return makedata;
    }

}
