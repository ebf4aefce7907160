#!/usr/bin/env python3
"""Stand-in for the device's SD card (or USB drive): lays out a card in a folder.

    python3 stubs/card.py KIND FOLDER [--model M] [--device-id ID] [--uuid U] [--fud YYYY-MM-DD]

KIND is empty, tagged, carpc, carinfo or removable .  FOLDER is
emptied first (created if missing).  Prints the device id it used (nothing for
empty and tagged).  The card's key file is never valid: every digest is zeros.
"""
import argparse
import json
import os
import shutil
import sys
import uuid

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = os.path.join(HERE, "data")
TAG = "papaya4.tag"
DEFAULT_MODEL = {"carpc": "PN700", "carinfo": "FD500", "removable": "RM900"}
KIND_DIGIT = {"carpc": "1", "carinfo": "2", "removable": "3"}
PREFERENCE = "[utPreferenceManager]\nGPS_ComPort_Port=COM2\nGPS_ComPort_Baud=9600\n"


def check_char(first11):
    return chr(sum(first11.encode("ascii")) % 26 + 65)


def default_device_id(model, kind):
    """12 chars: model padded with 0 to 9, star level '5', kind digit, check letter."""
    base = "".join(c for c in model.upper() if c.isalnum())
    first11 = (base + "0" * 9)[:9] + "5" + KIND_DIGIT[kind]
    return first11 + check_char(first11)


def id_ok(did):
    return len(did) == 12 and did.isascii() and did.isalnum() and did.upper() == did \
        and did[11] == check_char(did[:11])


def old_package_list(model):
    """The served package list of the model with an older version line."""
    with open(os.path.join(DATA, "models.json"), encoding="utf-8") as f:
        entry = json.load(f).get(model)
    if entry is None:   # a model the server does not know
        return f"{model},UNKNOWN,6.0116401\nTWN+0\n", ["TWN"]
    for root, _dirs, files in os.walk(os.path.join(DATA, "maps", model)):
        if "package.lst" in files:
            with open(os.path.join(root, "package.lst"), encoding="ascii") as f:
                lines = f.read().splitlines()
            break
    else:
        sys.exit(f"card.py: no package.lst for {model}")
    pkgs = [l for l in lines[1:] if "+" in l]
    text = "\n".join([f"{model},{entry['map_name']},{entry['old_version']}"] + pkgs) + "\n"
    return text, [l.split("+", 1)[0] for l in pkgs]


def write(path, text):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "w", encoding="ascii", newline="") as f:
        f.write(text)


def empty_folder(folder):
    real = os.path.realpath(folder)
    if real in ("/", os.path.realpath(os.path.expanduser("~"))) or HERE.startswith(real + os.sep) \
            or os.path.exists(os.path.join(real, ".git")):
        sys.exit(f"card.py: refusing to empty {real}")
    os.makedirs(real, exist_ok=True)
    for name in os.listdir(real):
        p = os.path.join(real, name)
        if os.path.isdir(p) and not os.path.islink(p):
            shutil.rmtree(p)
        else:
            os.remove(p)
    return real


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the device's SD card.")
    ap.add_argument("kind", choices=["empty", "tagged", "carpc", "carinfo", "removable"])
    ap.add_argument("folder")
    ap.add_argument("--model")
    ap.add_argument("--device-id")
    ap.add_argument("--uuid")
    ap.add_argument("--fud", default="2024-01-15")
    a = ap.parse_args()

    card = empty_folder(a.folder)
    if a.kind == "empty":
        return
    if a.kind != "removable":
        write(os.path.join(card, TAG), "")
    if a.kind == "tagged":
        return

    model = a.model or DEFAULT_MODEL[a.kind]
    did = a.device_id or default_device_id(model, a.kind)
    if not id_ok(did):
        print(f"card.py: warning: {did} is not a well-formed device id", file=sys.stderr)
    uid = a.uuid or str(uuid.uuid5(uuid.NAMESPACE_DNS, did.lower() + ".card.mapupdate.example")).upper()
    pinfo = f"model={model}\ndevice_id={did}\nuuid={uid}\nfud={a.fud}\n"
    pkg_text, codes = old_package_list(model)
    key_text = "".join(f"{c}+{'0' * 16}\n" for c in codes)   # deliberately not a valid key

    if a.kind == "removable":
        top = os.path.join(card, "Polnav_gis")
        write(os.path.join(top, "pinfo.txt"), pinfo)
        write(os.path.join(top, "Map", "TWN.dat"), f"stand-in old map data TWN for {model}\n")
        write(os.path.join(top, "Config", "Preference.ini"), PREFERENCE)
        write(os.path.join(top, "Default", "Preference.ini"), PREFERENCE)
        write(os.path.join(top, "Map", did + ".key"), key_text)
    else:   # a flash card: the device writes its info, package list and key into carpc\ or carinfo\
        top = os.path.join(card, a.kind)
        write(os.path.join(top, "pinfo.txt"), pinfo)
        write(os.path.join(top, did + ".key"), key_text)
    write(os.path.join(top, "package.lst"), pkg_text)
    print(did)


if __name__ == "__main__":
    main()
